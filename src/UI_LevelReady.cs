/*
 * Shows the task and reward panel for a level point chosen on the map, slid in from the right.
 * OnShow takes the UI_LevelPoint passed in as the show parameter, centres the map camera on it and
 * fills the labels and reward slots through InitTaskInfo. It then picks whether the Get button or
 * the Go button is visible. Clicks act only while RuntimeGlobalValue.IsGo is set, and that flag is
 * set in OnShow. Get completes the main task and reopens level mode. Go switches the game into
 * RunReady after a 1.5 second input lock.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_LevelReady : UIBase
{
	public UILabel taskTitle;
	public UILabel taskTarget;
	public UILabel taskDesc;
	
	public UI_LevelCamera mapCamera;
	private UI_LevelPoint levelPoint;
	
	public GameObject goBtn;
	public GameObject getBtn;
	public UIGrid uiGrid;

	/// <summary>
	/// Fixed pool of reward slots filled in order by InitTaskInfo; slots past the reward count are
	/// hidden.
	/// </summary>
	public List<UI_RewardItem> rewards = new List<UI_RewardItem>();

	private int taskId;

	/// <summary>
	/// Slide positions in local space: the panel enters from x=770, overshoots to x=-40, then
	/// settles at zero.
	/// </summary>
	private Vector3 Leftpos = new Vector3(-40, 0, 0);
	private Vector3 rightpos = new Vector3(770, 0, 0);

	protected override void OnShow()
	{
		// Guards against a second show while already visible, which would restart the slide and
		// reset the buttons.
		if(IsShowing) return;

		base.OnShow();
		RuntimeGlobalValue.IsGo=true;

		StopCoroutine("ChangePos");
		StartCoroutine("ChangePos");

		levelPoint = _parameterExtend as UI_LevelPoint;
		
		// Without a level point the panel still slides in, but labels and buttons keep whatever
		// the last show left.
		if(levelPoint == null) return;
		
		mapCamera = FindObjectOfType<UI_LevelCamera>();


		if(mapCamera)
			mapCamera.MoveToCenter(levelPoint.transform.position, 1);
		
		// Level id 0 skips the task lookup, and the Go click also refuses id 0.
		if(levelPoint.levelId != 0)
			InitTaskInfo(levelPoint.levelId);
		
		// Get appears only when the UI reports a main task state and the saved progress is the
		// level just before this one, e.g. levelId 5 with LevelProgress 4.
		if (TaskAssetManager.Instance.GetMainTaskStateForUI 
		    && SaveDataManager.LevelProgress == levelPoint.levelId - 1)
		{
			goBtn.SetActive(false);
			getBtn.SetActive(true);
		}
		else 
		{
			goBtn.SetActive(true);
			getBtn.SetActive(false);
		}
	}
	/// <summary>
	/// 追加动画效果
	/// </summary>
	void ChangePos()
	{
		// Two-step tween: 0.2s from x=770 to x=-40, then 0.1s back to zero, giving a small
		// overshoot.
		TweenPosition tw = UITweener.Begin<TweenPosition>(gameObject,0.2f);
		tw.from = rightpos;
		tw.to = Leftpos;
		tw.SetOnFinished(delegate{
			TweenPosition.Begin(gameObject,0.1f,Vector3.zero);
		});
	}
	
	private void InitTaskInfo(int levelId)
	{
		bool  taskDone=false;
		// Any level other than the one following CurrentMainID counts as done, e.g. levelId 3 with
		// CurrentMainID 2 is still open.
		if (SaveDataManager.CurrentMainID != levelId - 1)
		{
			taskDone=true;
		}

		GameCommon.TaskData taskData = TaskAssetManager.Instance.GetMainTaskByLevelId(levelId);

		taskTitle.text = taskData.Name+ (taskDone ? "(已完成)" :  string.Empty);
		taskTarget.text = taskDone ? "跑至终点" : taskData.Details;
		taskDesc.text = taskDone ? "随机获得以下奖励中的一个" : taskData.Description;
		taskId = taskData.ID;
		
		// A done level lists its level reward pool; an open one lists the task's own reward set.
		Dictionary<GameCommon.RewardData.eRewardType, int> dict = taskDone ?  RewardAssetManager.Instance.GetLevelRewardList(levelId) :  RewardAssetManager.Instance.GetRewardList(taskData.RewardID);


		List<GameCommon.RewardData.eRewardType> keys = new List<GameCommon.RewardData.eRewardType>(dict.Keys);
		// Slot i shows the i-th dictionary key and its count, in the dictionary's key order; if
		// there are more entries than slots, the extra entries go unseen.
		for(int i =0;i<rewards.Count;i++)
		{
				if(i<dict.Count){
					rewards[i].gameObject.SetActive(true);
					GameCommon.RewardData.eRewardType key = keys[i];
					rewards[i].SetData(dict[key], key.ToString());
				}else{
					rewards[i].gameObject.SetActive(false);
			}
		}

		// Re-lays out the grid so hidden slots leave no gaps.
		if(uiGrid)
			uiGrid.Reposition();
	}
	
	/// <summary>
	/// 动画
	/// </summary>
	private void Moveto()
	{
		// Slides back out to x=770 in 0.1s and hides only when that tween finishes.
		TweenPosition tw = TweenPosition.Begin(gameObject,0.1f,rightpos);
		tw.SetOnFinished(delegate{
			Hide ();
		});
	}
	
	public override void OnClickEventEntry(GameObject clickedObj)
	{
		base.OnClickEventEntry(clickedObj);
		if(RuntimeGlobalValue.IsGo)
		{

		if (clickedObj.name == "ReturnButton")
		{
			AudioController.Instance.Play(GameCommon.SoundID.ReturnKey, false, AudioType.Button);
			Moveto();
		}
		else if(clickedObj.name == "_Background2")
		{
			Moveto();
		}
		else if(clickedObj.name == "Get")
		{
			Moveto();
			
			// Marks the main task complete before reopening level mode with OpenNext, so the
			// refreshed map sees the new progress.
			TaskAssetManager.Instance.OnCompleteData(GameCommon.TaskData.eTaskType.Main, taskId);
			
			// 刷新可用关卡
			UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
			
			UIManager.Instance.ShowUI("UI_LevelMode", UI_LevelMode.EnterMode.OpenNext);
		}
		else if (clickedObj.name == "Go" && levelPoint.levelId != 0)
		{
			// Needs at least one stamina point here, but none is spent in this handler.
			if(SaveDataManager.BloodCount == 0)
			{
				UI_TipFrame.ShowTip("体力","没有体力了,快去商店购买吧");
				return;
			}

			// 设置收到指南进入机制
			(GameFlow.Instance.GetState(StateType.GuideMode) as G_GuideMode).SetParam(G_GuideMode.EnterMode.BeforeLevel,false);
			GlobalEvent.NotifyLevelMode(levelPoint.levelId);

			UIManager.UIEventNotify(UIEventType.PlayTilieffect, clickedObj);

			// Input stays blocked for the 1.5s the title effect plays; the callback unblocks it,
			// sets the level id read from levelPoint at that moment, closes all UI and enters
			// RunReady.
			RuntimeGlobalValue.DisableInputEvent(true);
			CustomerUpdateMono.Instance.SetTimer(1.5f, () =>
			                                     {
			                                     RuntimeGlobalValue.DisableInputEvent(false);

			                                     (GameFlow.Instance.GetState(StateType.LevelMode) as G_LevelMode).SetLevelId(levelPoint.levelId);
			                                     
			                                     UIManager.Instance.CloseAllUI(false);
			                                     
			                                     GameFlow.Instance.SetState(StateType.RunReady);
			                                     }
			                                     );
		}
		}

	}

	protected override void OnHide()
	{
		base.OnHide();
	}
}
