/*
 * Decides what follows a finished level. If the finished level isn't the one right after
 * CurrentMainID, it switches to UI_LevelReward. If it is but the main task isn't complete, it
 * switches to UI_LevelRevive. Only with the task complete does it play the finish animation and
 * fill the score and coin labels. After 2.5 s it then returns to the level list, or to the menu in
 * guide mode.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// UI level settle U.
/// </summary>
public class UI_LevelBalance : UIBase
{
	#region 动画部分
	
	private const string anim_start = "LevelFinish-1";
	private const string anim_idle = "LevelFinish-2";
	
	public UILabel Score;
	public UILabel Coin;
	private bool isCompleteTask = false;
	
	public Animation _anim;  // Animation to start at the beginning of every show.
	
	private IEnumerator OnPlayAnim()
	{
		if(_anim)
		{
			_anim[anim_start].wrapMode = WrapMode.Once;
			_anim.CrossFade(anim_start, 0);
			
			yield return new WaitForSeconds(0.933f);
			
			_anim[anim_idle].wrapMode = WrapMode.Loop;
			_anim.CrossFade(anim_idle, 0);
		}
		
		// The labels are filled after the animation wait, or at once when _anim isn't set.
		var dict = RewardAssetManager.Instance.GetBalanceData();

		Score.text = dict["finalScore"].ToString();
		Coin.text = dict["goldCoin"].ToString();

		yield return null;
		
	}
	protected override void OnShow()
	{
		base.OnShow();
		int nowLevelId = (GameFlow.Instance.GetState(StateType.LevelMode) as G_LevelMode).NowLevelId;
		// For example, CurrentMainID 4 matches only NowLevelId 5.
		if(SaveDataManager.CurrentMainID == nowLevelId - 1){
			if(TaskAssetManager.Instance.GetMainTaskState){
				isCompleteTask = true;
			}else{
				isCompleteTask = false;
			}
		}else{
			UIManager.Instance.CloseUI("UI_LevelBalance");
			UIManager.Instance.ShowUI("UI_LevelReward");
			return;
		}
		if (isCompleteTask) {
			CustomerUpdateMono.Instance.SetTimer(2.5f, () =>
			                                     {
				UIManager.Instance.CloseUI("UI_LevelBalance");
				GameFlow.Instance.SetState(StateType.Wait);
				UIManager.Instance.ShowUI("UI_LevelMode", UI_LevelMode.EnterMode.OpenLast);
				if(G_GuideMode.IsOpenGuideMode){
					UIManager.Instance.CloseAllUI();
					UIManager.Instance.ShowUI("UI_Menu", null, UIManager.UIRootType.Normal);
				}
			});
		} else {
			UIManager.Instance.CloseUI("UI_LevelBalance");
			UIManager.Instance.ShowUI("UI_LevelRevive");
			return;
		}

		
		StartCoroutine("OnPlayAnim");


	}
	#endregion
}
