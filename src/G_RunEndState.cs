/*
 * Closes out a run. Enter saves task and achievement data, counts the play, and picks the next
 * screen from guide progress, game mode and showReward, which the modes set before switching here.
 * Exit tears down what the run created: player, effect, pets, camera, pooled items and scenes. It
 * then resets the endless and level modes so the next run starts from zero.
 */
using UnityEngine;
using GameCommon;

public class G_RunEndState : FSMState<GameFlow> {	
	public const long MODEID = StateType.RunEnd;

	public bool showReward;

	public G_RunEndState(long id)
		: base(id)
	{
		
	}
	
	public override void Enter(GameFlow owner)
	{
		base.Enter(owner);
		
		AudioController.Instance.ReplaceRoleID = 0;
		TaskAssetManager.Instance.SaveData();
		TaskAssetManager.Instance.RemoveAllShotcondition();

		AchieveAssetManager.Instance.SetSaveAchieveData();

		GlobalEvent.NotyfyTaskChangedOther(TaskData.eTaskConditionType_Other.PlayGameTimes,1);
		GlobalEvent.NotyfyTaskChangedOther(TaskData.eTaskConditionType_Other.PlayInLevelMode,1);

        if (G_GuideMode.IsOpenGuideMode)
        {   
			// With the guide open, story progress 1 or guide progress 8 goes to the menu and wait
			// state, skipping the balance screens.
			if (SaveDataManager.StoryProgress == 1 || SaveDataManager.GuideProgress == 8)
			{
				UIManager.Instance.ShowUI("UI_Menu");
				owner.SetState(G_WaitState.MODEID);
				return;
			}
		}
		if (GameFlow.Instance.mode == GameFlow.GameMode.Endless)
		{			
			if(UIManager.Instance.IsShowing("UI_ActionPro"))
			{
				UIManager.Instance.CloseUI("UI_ActionPro", false);
			}
			UIManager.Instance.CloseUI("UI_Main", true);
			// Without a reward, endless mode goes straight to the wait state. With one, the
			// balance UI is shown with data from the reward manager.
			if(showReward)
			{
                UIManager.Instance.ShowUI("UI_Balance",RewardAssetManager.Instance.GetBalanceData());
            }
			else {
				owner.SetState(G_WaitState.MODEID);
			}
		}
		else if (GameFlow.Instance.mode == GameFlow.GameMode.Level)
		{
			UIManager.Instance.CloseAllUI();

			// Without a reward, a level run switches to wait and reopens the level menu with
			// OpenLast.
			if(showReward)
			{
                UIManager.Instance.ShowUI("UI_LevelBalance");
            }
			else
			{
				GameFlow.Instance.SetState(G_WaitState.MODEID);
				UIManager.Instance.ShowUI("UI_LevelMode",UI_LevelMode.EnterMode.OpenLast);
			}
		}
	}
	
	public override void Run(GameFlow owner)
	{
		base.Run(owner);
	}
	
	public override void Exit(GameFlow owner)
	{
		base.Exit(owner);
        
		// Pooled items are recycled before the scenes are cleared.
		ClearOtherItem();
		
		PlayerBehaviour pb = owner.LocalPlayerObj.GetComponent<PlayerBehaviour>();
		Object.Destroy(pb.gameObject);
		
		if(pb.Effect)
		{
			Object.Destroy(pb.Effect);
		}
		
		if(pb.FollowPets != null)
		{
			for(int i=0 ; i<pb.FollowPets.Length ; i++)
			{
				PetBehaviour p= pb.FollowPets[i];
				
				if(p != null)
				{
					Object.Destroy(p.gameObject);
				}	
			}
		}
		
		Object.Destroy(RuntimeGlobalValue.FollowCameraObj);
		
		ScenceInteractObjectManager.Instance.Clear();
		SceneAssetManager.Instance.Clear(SceneData.SceneType.All);
		(owner.GetState(G_EndlessMode.MODEID) as G_EndlessMode).Reset();
		(owner.GetState(G_LevelMode.MODEID) as G_LevelMode).Reset();
		// Cleared so that the next run end shows no reward unless a mode sets it again.
		showReward = false;
	}
	
	void ClearOtherItem()
	{
		// Both component types are collected first, and each non-null hit is returned to the
		// interact pool through RecycleItem.
		FlyObjControl[] allFlyObjs = Object.FindObjectsOfType<FlyObjControl>();
		RandomBlockControl[] allBlocks = Object.FindObjectsOfType<RandomBlockControl>();
		
		foreach(FlyObjControl f in allFlyObjs)
		{
			if(f != null)
			{
				InteractAssetManager.Instance.RecycleItem(f.gameObject);
			}
		}

		foreach(RandomBlockControl r in allBlocks)
		{
			if(r != null)
			{
				InteractAssetManager.Instance.RecycleItem(r.gameObject);
			}
		}
	}
}
