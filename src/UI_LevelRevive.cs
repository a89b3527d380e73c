/*
 * Failure screen shown when a level run is lost: it places a 1.5x scaled player model under
 * playerObject and plays its failed animation. It also opens the stamina bar and hooks that bar's
 * add button to jump to the blood shop. Retry spends one stamina point and restarts the level, and
 * return ends the level.
 */
using UnityEngine;

public class UI_LevelRevive : UIBase
{
	private const string addBtnName = "UI_Menu_BloodBtn+";
	public GameObject playerObject;
	
	protected override void OnShow()
	{
		base.OnShow();

		// The created model becomes child 0 of playerObject, which OnHide later destroys.
		GameObject go = PlayerAssetManager.Instance.CreatroleForUI(playerObject.layer);
			go.transform.parent = playerObject.transform;
			go.transform.localPosition = Vector3.zero;
			Vector3 temp = go.transform.localScale;
			temp.Scale( Vector3.one* 1.5f);
			go.transform.localScale = temp;
		
		Animation anim = go.GetComponent<Animation>();
		
		if(anim)
			anim.CrossFade("mission_failed");
		
		UIManager.Instance.ShowUI("UI_Blood");

		UI_Blood bloodFrame = UIManager.Instance.GetUI("UI_Blood") as UI_Blood;

		Transform addTran = Helper.FindChildByName(bloodFrame.transform,addBtnName);
		
		// The listener is added on each show; the click handler removes it again before leaving
		// for the shop.
		UIEventListener addblood = addTran.gameObject.AddComponent<UIEventListener>();

		addblood.onClick = (sender) => {
			
			Destroy(addblood);
			// The run ends first (its teardown), as the pause menu's return does.
			GameFlow.Instance.SetState(StateType.RunEnd);
			UIManager.Instance.CloseAllUI(false);
			GameFlow.Instance.SetState(StateType.Wait);
			UIManager.Instance.ShowUI(typeof(UI_Shop).Name, UI_Shop.UI_Shop2_Type.Blood);
			RuntimeGlobalValue.IsGo=true;
		};
	}
	
	protected override void OnHide()
	{
		base.OnHide();

		// Assumes the model added in OnShow is the first child.
		Destroy(playerObject.transform.GetChild(0).gameObject);
		UIManager.Instance.CloseUI("UI_Blood",true);
	}
	
	public override void OnClickEventEntry(GameObject clickedObj)
	{
		base.OnClickEventEntry(clickedObj);
		
		if (clickedObj.name == "UI_Retrun_Btn")
		{ 
			(GameFlow.Instance.GetState(StateType.LevelMode) as G_LevelMode).EndLevelGame(false, G_GuideMode.EnterMode.OnGuide);
		}
		else if (clickedObj.name == "UI_Again_Btn")
		{
			if(SaveDataManager.BloodCount == 0)
			{
				UI_TipFrame.ShowTip("体力","没有体力了,快去商店购买吧");
				return;
			}

			// Stamina drops by one only after the zero check, so it never goes below zero here.
			SaveDataManager.BloodCount--;
			(GameFlow.Instance.GetState(StateType.LevelMode) as G_LevelMode).ReStart();
		}
	}
}
