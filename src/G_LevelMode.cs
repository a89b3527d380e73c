/*
 * Runs a level-based run. It picks a LevelData record by id, loads that level's scenes and places
 * the local player at the spawn point. Forward movement is then turned into distance for the HUD,
 * tasks and achievements. SetLevelId is meant to come before Enter; without a match, Enter falls
 * back to a built-in level with id 1. Resume sets isResume so that Enter skips loading and reuses
 * the given spawn point. EndLevelGame either hands control to the guide mode or plays a victory
 * sequence before switching to the run-end state.
 */
using UnityEngine;
using System.Collections;
using GameCommon;
using System.Collections.Generic;

public class G_LevelMode : G_BaseMode
{	
	public const long MODEID = StateType.LevelMode;
	/// <summary>
	/// Rebuilt from levelData.fileList on each fresh Enter and on ReStart, so both start again from
	/// the first file.
	/// </summary>
	public Queue<string> fileQueue;
	List<LevelData> levelDatas;
	LevelData levelData;
	bool isResume;
	int playerId;

	Vector3 spawnPoint = Vector3.zero;

	public G_LevelMode(long id)
		: base(id)
	{
		
	}
	
	public override void Reset()
	{
		base.Reset();
		// Cleared so that the next Enter loads scenes again instead of taking the resume path.
		isResume = false;
		UI_ActionPro.ClearUserCount();
	}

	public LevelData.WeatherType GetWeatherType()
	{
		if(levelData != null)
		{
			return levelData.weatherType;
		}

		return LevelData.WeatherType.Day;
	}

	public void SetLevelId(int id)
	{
		if(levelDatas == null)
		{
			levelDatas = DataFileManager.Instance.GetData<LevelData>("LevelData");
		}
		// Find returns null when no record matches. GetWeatherType then returns Day, NowLevelId
		// returns 1 and Enter uses its default level.
		levelData = levelDatas.Find((LevelData f) => { return f.id == id; });
	}

	public int NowLevelId
	{
		get
		{
			if(levelData != null)
			{
				return levelData.id;
			}
			return 1;
		}
	}

	public override void Enter(GameFlow owner)
	{
		base.Enter (owner);
		if (isResume == false)
		{
			if(levelData == null)
			{
				// Default level, used when SetLevelId was never called or found no match.
				levelData = new LevelData(){id = 1, sceneList = new List<int>{0}, fileList = new List<string>{"lm_haibian_00"} };
			}

			fileQueue = new Queue<string>(levelData.fileList);	

			// Registered before LoadScenes so that each loaded scene adds its length to
			// totalDistance.
			SceneAssetManager.Instance.OnSceneReady = (SceneRoot root) => 
			{
				totalDistance += root.length;
			};
			SceneAssetManager.Instance.LoadScenes(levelData.sceneList.ToArray(), () => 
			                                                              {
				// The spawn point is read inside the load callback, after the scenes exist.
				spawnPoint = ScenceInteractObjectManager.Instance.spawnPoint;
				OnBegin(owner);
			});
		}
		else
		{
			// Resume path: the scenes are already loaded and spawnPoint came from Resume.
			OnBegin(owner);
		}
	}

	void OnBegin(GameFlow owner)
	{	
		playerId = SaveDataManager.CurrentRoleID;

		pb = owner.LocalPlayerObj.GetComponent<PlayerBehaviour>();
		pb.transform.position = spawnPoint;
		pb.transform.rotation = Quaternion.identity;

		pb.PawnContorl.Reset();
		pb.ResetPetPosition();

		FollowCameraBase.SetCamera(FollowCameraBase.CamType.Normal, pb.transform);

		// Only the z component counts. A move of (0.3, 0, 1.2) adds 1.2, and the int casts
		// truncate, so 12.9 is reported as 12.
		pb.PawnContorl.OnMoveDelta=(Vector3 v)=>
		{
			overrunDistance += v.z;
			GameFlow.Instance.OneTurnData.meters = (int)overrunDistance;
			
			UIManager.UIEventNotify(UIEventType.ShowDisctance, overrunDistance);
			GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.RunOverMeter, (int)overrunDistance);
			GlobalEvent.NotifyAchieveChanged(AchieveData.eAchieveConditionType.RunOverMeter, (int)overrunDistance);

			if(playerId == 2 || playerId == 4)
			{
				GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.RunOverMeterByBoy, (int)overrunDistance);
			}
		};

		UIManager.Instance.CloseUI("UI_Loading", true);
		
		if (isEnterGuide == false)
		{
			// Level id 10 switches straight to BossMode instead of starting the run.
			if (NowLevelId == 10)
			{
				GameFlow.Instance.SetState(StateType.BossMode);
			}
			else
			{
				pb.SetState((long)PlayerState.eRun);

				UIManager.Instance.ShowUI("UI_Main");

				if(!pb.gameObject.GetComponent<RollControl>())
				{
					pb.gameObject.AddComponent<RollControl>();
				}
			}
		}
		else
		{
			owner.SetState(G_GuideMode.MODEID);
		}
	}

	public void Resume(GameFlow owner, bool isResume,Vector3 spawnPoint)
	{
		this.isResume = isResume;
		this.spawnPoint = spawnPoint;
		owner.SetState(MODEID);
	}

	bool isEnterGuide
	{
		get
		{
			// True only when the guide has a cutscene and this level matches story progress; level
			// 1 also matches a progress of 0. For example, level 3 at progress 3 enters the guide,
			// but at progress 2 it does not.
			if((GameFlow.Instance.GetState(G_GuideMode.MODEID) as G_GuideMode).HasCutsceneAsset)
			{
				if((NowLevelId == 1 && SaveDataManager.StoryProgress == 0) || NowLevelId == SaveDataManager.StoryProgress)
				{
					return true;
				}
				else
					return false;
			}
			else
				return false;
		}
	}

	public override void Exit(GameFlow owner)
	{
		base.Exit(owner);
	}

	/// <summary>
	/// The guide's parameters are set before the check, so a guide entered here uses the given
	/// mode.
	/// </summary>
	public void EndLevelGame(bool finish,G_GuideMode.EnterMode mode)
	{
		(GameFlow.Instance.GetState(G_GuideMode.MODEID) as G_GuideMode).SetParam(mode,false);

		if (isEnterGuide)
		{
			GameFlow.Instance.SetState(G_GuideMode.MODEID);
		}
		else
		{
			GameFlow.Instance.StartCoroutine(OnEndLevelGame(finish,mode));
		}
	}

	IEnumerator OnEndLevelGame(bool finish,G_GuideMode.EnterMode mode = G_GuideMode.EnterMode.AfterLevel)
	{
		// The victory sequence runs only for a finished run whose mode is not None. Input stays
		// disabled for about 1.6 seconds across both waits.
		if (finish && mode != G_GuideMode.EnterMode.None)
		{
			EasyTouch.SetEnabled(false);
			
			UIManager.Instance.CloseUI("UI_Main", false);
			
			yield return new WaitForSeconds(0.5f);
			
			pb.SetState((long)PlayerState.eStand);
			pb.AnimStats.VictoryAnimation();
			yield return new WaitForSeconds(1.1f);
			
			EasyTouch.SetEnabled(true);
		}
		
		(GameFlow.Instance.GetState(G_RunEndState.MODEID) as G_RunEndState).showReward = finish;

		// showReward is stored on the run-end state before the switch, so that state's Enter can
		// read it.
		GameFlow.Instance.SetState(G_RunEndState.MODEID);
	}

	public void ReStart()
	{
		UIManager.UIEventNotify(UIEventType.ShowPoints,0);
		UIManager.UIEventNotify(UIEventType.ShowDisctance,0);
		UIManager.UIEventNotify(UIEventType.ShowRewardProgress,0);
		UIManager.Instance.CloseAllUI();
		// Reset clears isResume. OnBegin then repositions the player at the current spawn point
		// without reloading scenes.
		Reset();
		OnBegin(GameFlow.Instance);
		fileQueue = new Queue<string>(levelData.fileList);	
		SceneAssetManager.Instance.ReLoadInteractObjects();
		GameFlow.Instance.OneTurnData.Clear();
	}
}
