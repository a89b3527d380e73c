using UnityEngine;
using System.Collections.Generic;
using GameCommon;

/// <summary>
/// 排行榜 (menu "UI_Menu_Rank"): the Rank table's names and scores with the player's endless best
/// score placed among them, and the player's own place, name and score.
/// </summary>
public class UI_Rank : UIBase
{
	public UIGrid rankGrid;			//排行列表
	public GameObject rankItem;		//列表项模板 (inactive), children "Place", "Name", "Score" (UILabel)
	public UILabel myPlace;			//玩家排名
	public UILabel myName;			//玩家名字
	public UILabel myScore;			//玩家最高分
	public int showCount = 10;		//显示的行数

	private List<GameObject> items = new List<GameObject>();

	protected override void OnShow()
	{
		base.OnShow();
		UIManager.UIEventNotify(UIEventType.UIMenuPart, false);

		int score = SaveDataManager.HighScoreInEndless;
		int place = UI_Rank_ResultData.GetRank(score);
		myPlace.text = place.ToString();
		myName.text = SaveDataManager.EndLessModePlayerName;
		myScore.text = score.ToString();

		// Table rows by score, best first, with the player put in at his place.
		List<Rank> rows = new List<Rank>(DataFileManager.Instance.GetData<Rank>("Rank"));
		rows.Sort((a, b) => b.Score != a.Score ? b.Score.CompareTo(a.Score) : a.ID.CompareTo(b.ID));
		Rank me = new Rank();
		me.Name = myName.text;
		me.Score = score;
		rows.Insert(place - 1, me);

		ClearItems();
		for (int i = 0; i < rows.Count && i < showCount; i++)
		{
			GameObject item = NGUITools.AddChild(rankGrid.gameObject, rankItem);
			item.name = "RankItem" + (i + 1);
			item.SetActive(true);
			item.transform.Find("Place").GetComponent<UILabel>().text = (i + 1).ToString();
			item.transform.Find("Name").GetComponent<UILabel>().text = rows[i].Name;
			item.transform.Find("Score").GetComponent<UILabel>().text = rows[i].Score.ToString();
			items.Add(item);
		}
		rankGrid.Reposition();
	}

	void ClearItems()
	{
		for (int i = 0; i < items.Count; i++)
		{
			Destroy(items[i]);
		}
		items.Clear();
	}

	public override void OnClickEventEntry(GameObject clickedObj)
	{
		base.OnClickEventEntry(clickedObj);

		if (clickedObj.name == "ReturnButton")
		{
			AudioController.Instance.Play(SoundID.ReturnKey, false, AudioType.Button);
			Hide();
		}
	}

	protected override void OnHide()
	{
		base.OnHide();
		ClearItems();
		UIManager.UIEventNotify(UIEventType.UIMenuPart, true);
	}
}
