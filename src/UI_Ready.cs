using UnityEngine;
using GameCommon;

/// <summary>
/// 无尽模式准备界面: the player's name and endless best score, the start items to buy (each through
/// GameFlow.Pay, counted by ItemsAssetManageer), and "UI_Ready_Go", which starts the run: the game
/// mode is set (endless unless the caller passed another GameFlow.GameMode) and the flow goes to
/// RunReady. "ReturnButton" goes back to the menu.
/// </summary>
public class UI_Ready : UIBase
{
	public UILabel playerName;	//玩家名字
	public UILabel highScore;	//无尽模式最高分
	/// <summary>
	/// 道具: one object per start item that a run uses, named after its ProType (StartAddSpeedPro and
	/// MagentPro, handed out at the run's start; RolerelayPro and GhostDrugPro, offered at a death in
	/// endless); a click on it buys one. Its children: "Count" (UILabel,
	/// items held), "Price" (UILabel, the price) and "PayType" (UISprite, "Coin" or "Diamond").
	/// Items missing from the ItemsData table are hidden.
	/// </summary>
	public GameObject[] items;

	private GameFlow.GameMode runMode;

	protected override void OnShow()
	{
		base.OnShow();
		runMode = (_parameterExtend is GameFlow.GameMode) ? (GameFlow.GameMode)_parameterExtend : GameFlow.GameMode.Endless;
		playerName.text = SaveDataManager.EndLessModePlayerName;
		highScore.text = SaveDataManager.HighScoreInEndless.ToString();
		RefreshItems();
	}

	void RefreshItems()
	{
		for (int i = 0; i < items.Length; i++)
		{
			items[i].SetActive(ItemsAssetManageer.Instance.GetItemsID(items[i].name) != 0);
			items[i].transform.Find("Count").GetComponent<UILabel>().text = ItemsAssetManageer.Instance.GetItemsCount(items[i].name).ToString();
		}
	}

	GameObject GetItem(GameObject clickedObj)
	{
		for (int i = 0; i < items.Length; i++)
		{
			if (clickedObj == items[i])
			{
				return items[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Pays the item's price in its currency (1 coins, 2 diamonds) and adds one of it.
	/// </summary>
	void BuyItem(GameObject item)
	{
		int payType = item.transform.Find("PayType").GetComponent<UISprite>().spriteName == "Coin" ? 1 : 2;
		int price = int.Parse(item.transform.Find("Price").GetComponent<UILabel>().text);
		if (GameFlow.Pay(payType, price))
		{
			ItemsAssetManageer.Instance.AddItemsCount(item.name);
			AudioController.Instance.Play(SoundID.PressKey, false, AudioType.Button);
			UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
			RefreshItems();
		}
	}

	public override void OnClickEventEntry(GameObject clickedObj)
	{
		base.OnClickEventEntry(clickedObj);

		if (clickedObj.name == "UI_Ready_Go")
		{
			GameFlow.Instance.mode = runMode;
			UIManager.Instance.CloseAllUI(false);
			GameFlow.Instance.SetState(StateType.RunReady);
			return;
		}
		if (clickedObj.name == "ReturnButton")
		{
			AudioController.Instance.Play(SoundID.ReturnKey, false, AudioType.Button);
			Hide();
			UIManager.UIEventNotify(UIEventType.UIMenuPart, true);
			UIManager.Instance.ShowUI(typeof(UI_Menu).Name);
			UIManager.Instance.ShowUI(typeof(UI_Set).Name);
			UIManager.Instance.ShowUI(typeof(UI_Coin).Name);
			return;
		}
		GameObject item = GetItem(clickedObj);
		if (item != null)
		{
			BuyItem(item);
		}
	}
}
