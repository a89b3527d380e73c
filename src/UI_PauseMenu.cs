using UnityEngine;

/// <summary>
/// Pause menu: showing it stops time, and every button sets time back to 1 before leaving.
/// </summary>
public class UI_PauseMenu : UIBase
{
	public GameObject AgainButton;
	public override void OnClickEventEntry(UnityEngine.GameObject clickedObj)
    {
     base.OnClickEventEntry(clickedObj);
	 if (clickedObj.name == "UI_PauseMenu_ContinueGamebg")
     {
		 // Time must run again before closing, or the game stays frozen.
		 Time.timeScale = 1;
         UIManager.Instance.CloseUI("UI_PauseMenu",false);
     }
     else if (clickedObj.name == "UI_PauseMenu_AgainGamebg")
     {
		 Time.timeScale = 1;

         // Endless mode goes back to the ready screen; in other modes only the state is changed
         // here.
         GameFlow.Instance.SetState(StateType.RunEnd);
         if (GameFlow.Instance.mode == GameFlow.GameMode.Endless)
         {
            UIManager.Instance.CloseUI("UI_PauseMenu",false);
            UIManager.Instance.CloseUI("UI_Main",false);
            UIManager.Instance.ShowUI("UI_Ready",null,UIManager.UIRootType.Normal);
			UIManager.Instance.ShowUI("UI_Coin", null, UIManager.UIRootType.Normal);

         }
     }
     else if (clickedObj.name == "UI_PauseMenu_ReturnMenubg")
     {
		 Time.timeScale = 1;

         GameFlow.Instance.SetState(StateType.RunEnd);
         if (GameFlow.Instance.mode == GameFlow.GameMode.Endless)
         {
             UIManager.Instance.CloseUI("UI_PauseMenu", false);
             UIManager.Instance.CloseUI("UI_Main", false);
             UIManager.Instance.ShowUI("UI_Menu",null,UIManager.UIRootType.Normal);
             // The Wait state is set after UI_Menu is shown in Endless mode but before it in the other
             // branch.
             GameFlow.Instance.SetState(StateType.Wait);
         }
         else
         {
             // Outside Endless mode all windows are closed, not just the pause and main ones.
             UIManager.Instance.CloseAllUI(false);
             GameFlow.Instance.SetState(StateType.Wait);
             UIManager.Instance.ShowUI("UI_Menu", null, UIManager.UIRootType.Normal);
         }
 
     }
    }

	protected override void OnShow()
	{
		base.OnShow();
		AgainButton.SetActive(true);
		// At guide progress 9 there is no restart button.
		if(SaveDataManager.GuideProgress == 9)
		{
			AgainButton.SetActive(false);
		}
		//暂停游戏
		Time.timeScale = 0;
	}
	
	void Start()
	{
	}
	void Update()
	{
	   
	}

	
}
