using UnityEngine;
using GameCommon;

/// <summary>
/// Rank-up screen after an endless run (UI_Balance shows it instead of going on when the rank rose):
/// the old and the new rank, which it saves as HistoryHighestRank. "MenuButton" goes to the menu,
/// "AgainButton" to another endless run, as on the results screen.
/// </summary>
public class UI_Rank_Result : UIBase
{
	public UILabel playerName;	//玩家名字
	public UILabel score;		//无尽模式最高分
	public UILabel oldRank;		//原来的排名
	public UILabel newRank;		//新的排名
	public GameObject AgainButton;

	protected override void OnShow()
	{
		base.OnShow();
		int rank = UI_Rank_ResultData.GetRank(SaveDataManager.HighScoreInEndless);
		playerName.text = SaveDataManager.EndLessModePlayerName;
		score.text = SaveDataManager.HighScoreInEndless.ToString();
		oldRank.text = SaveDataManager.HistoryHighestRank.ToString();
		newRank.text = rank.ToString();
		if (rank < SaveDataManager.HistoryHighestRank)
		{
			SaveDataManager.HistoryHighestRank = rank;
		}
		// As on the results screen, guide step 9 allows only the way back to the menu.
		AgainButton.SetActive(SaveDataManager.GuideProgress != 9);
	}

	public override void OnClickEventEntry(GameObject clickedObj)
	{
		base.OnClickEventEntry(clickedObj);

		if (clickedObj.name == "MenuButton")
		{
			Hide();
			UIManager.Instance.ShowUI(typeof(UI_Menu).Name);
		}
		else if (clickedObj.name == "AgainButton")
		{
			Hide();
			UIManager.Instance.ShowUI(typeof(UI_Ready).Name);
			UIManager.Instance.ShowUI(typeof(UI_Coin).Name);
		}
	}
}
