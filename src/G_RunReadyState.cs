/*
 * Builds everything a run needs, then hands off to the endless or level mode. Enter loads task
 * data and swaps the menu for the loading UI. It creates the local player with the chosen outfit
 * or role and up to three pets, and for certain level ids replaces them with a fixed setup. It
 * then adds the coin trail effect, creates the follow camera, points input and audio at them,
 * clears the turn data and switches state. UnloadPlayer destroys what pb holds, so pb is
 * reassigned after a player is unloaded.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCommon;

public class G_RunReadyState : FSMState<GameFlow>
{	
	PlayerBehaviour pb;
	
	public G_RunReadyState(long id)
		: base(id)
	{
	}
	
	public override void Enter(GameFlow owner)
	{
		base.Enter(owner);

		TaskAssetManager.Instance.GetTmpData();
		TaskAssetManager.Instance.GetGlobalData();

		UIManager.Instance.CloseUI("UI_Ready", true);
		UIManager.Instance.CloseUI("UI_Menu", true);
		UIManager.Instance.ShowUI("UI_Loading");
		string roleData="";
		// The outfit id is used only when it lies in the range paired with the current role: 1-7
		// for role 1, 8-10 for role 2, 11-13 for role 3 and 14-16 for role 4. For example, outfit
		// 9 on role 2 uses outfit data, while outfit 9 on role 1 falls back to the role's data.
		if((SaveDataManager.CurUseClothers != 0 && SaveDataManager.CurUseClothers <= 7 && SaveDataManager.CurrentRoleID == 1) || (SaveDataManager.CurUseClothers > 7 && SaveDataManager.CurUseClothers <=10 && SaveDataManager.CurrentRoleID == 2) || (SaveDataManager.CurUseClothers > 10 && SaveDataManager.CurUseClothers <=13 && SaveDataManager.CurrentRoleID == 3) || (SaveDataManager.CurUseClothers > 13 && SaveDataManager.CurUseClothers <=16 && SaveDataManager.CurrentRoleID == 4)){
			roleData = RoleAssetmanager.Instance.GetRoleData(SaveDataManager.CurUseClothers);
		}else{
			roleData = RoleAssetmanager.Instance.GetRoleData(SaveDataManager.CurrentRoleID);
		}
		pb = owner.CreateLocalPlayer(roleData,SaveDataManager.CurrentRoleID).GetComponent<PlayerBehaviour>();

		// Saved pet slots 1-3 map to FollowPets indices 0-2, and a slot id of 0 means the slot is
		// empty.
		for(int i = 1 ; i <= 3 ; i++)
		{
			int id = SaveDataManager.GetPetInPos(i);
			
			if(id != 0)
			{
				pb.FollowPets[i-1] = owner.CreatePetByID(id).GetComponent<PetBehaviour>();
			}
		}

		// At story progress 0, the pets just created are destroyed.
		if(SaveDataManager.StoryProgress == 0)
		{
			UnloadPlayer(false,true);
		}

		// The level id is read even in endless mode but is used below only when the mode is Level.
		int levelId = (owner.GetState(G_LevelMode.MODEID) as G_LevelMode).NowLevelId;
		if (GameFlow.Instance.mode == GameFlow.GameMode.Level)
		{
			// These level ids swap in a fixed character. The first player and its pets are
			// destroyed, a new player is created, and ReplaceRoleID is set for audio; run end puts
			// ReplaceRoleID back to 0.
			if (levelId == 5)
			{
				UnloadPlayer(true,true);

				roleData = RoleAssetmanager.Instance.GetRoleData(4);
				pb = owner.CreateLocalPlayer(roleData,4).GetComponent<PlayerBehaviour>();
				
				AudioController.Instance.ReplaceRoleID = 4;
				
				for(int i = 1 ; i <= 3 ; i++)
				{
					int id = SaveDataManager.GetPetInPos(i);
					if(id != 0)
					{
						pb.FollowPets[i-1] = owner.CreatePetByID(id).GetComponent<PetBehaviour>();
					}
				}
			}
			else if (levelId == 8)
			{
				UnloadPlayer(true,true);


				// The outfit is set to 0 while this player is built and restored afterwards, so
				// the saved choice is kept.
				int CurUseClothers = SaveDataManager.CurUseClothers;
				SaveDataManager.CurUseClothers = 0;
				roleData = RoleAssetmanager.Instance.GetRoleData(2);
				pb = owner.CreateLocalPlayer(roleData,2).GetComponent<PlayerBehaviour>();
				AudioController.Instance.ReplaceRoleID = 2;

				// Level 8 gets a single pet with a fixed skill set and VirtualPetLevel 39 instead
				// of the saved pets.
				Dictionary<PetEvolveData.EvolveSkill,float> dic = new Dictionary<PetEvolveData.EvolveSkill, float>();
				dic.Add(PetEvolveData.EvolveSkill.E_Duration,0.5f);
				dic.Add(PetEvolveData.EvolveSkill.E_StartEnergyFull,0f);
				dic.Add(PetEvolveData.EvolveSkill.E_CollectGem,2f);
				dic.Add(PetEvolveData.EvolveSkill.E_CoolDown,0.3f);
				PetAssetManager.Instance.VirtualPetLevel = 39;
				pb.FollowPets[0] = owner.CreatePetByID(1,dic).GetComponent<PetBehaviour>();
				
				SaveDataManager.CurUseClothers = CurUseClothers;
			}
			else if (levelId == 9)
			{
				UnloadPlayer(true,true);
				
				roleData = RoleAssetmanager.Instance.GetRoleData(5);
				// Role data 5 is created with role id 1, while audio uses 5.
				pb = owner.CreateLocalPlayer(roleData,1).GetComponent<PlayerBehaviour>();
				
				AudioController.Instance.ReplaceRoleID = 5;

				for(int i = 1 ; i <= 3 ; i++)
				{
					int id = SaveDataManager.GetPetInPos(i);
					if(id != 0)
					{
						pb.FollowPets[i-1] = owner.CreatePetByID(id).GetComponent<PetBehaviour>();
					}
				}
			}
			else if (levelId == 12)
			{
				UnloadPlayer(true,true);

				int CurUseClothers = SaveDataManager.CurUseClothers;
				SaveDataManager.CurUseClothers = 0;
				roleData = RoleAssetmanager.Instance.GetRoleData(3);
				pb = owner.CreateLocalPlayer(roleData,3).GetComponent<PlayerBehaviour>();
				AudioController.Instance.ReplaceRoleID = 3;
				SaveDataManager.CurUseClothers = CurUseClothers;

				for(int i = 1 ; i <= 3 ; i++)
				{
					int id = SaveDataManager.GetPetInPos(i);
					if(id != 0)
					{
						pb.FollowPets[i-1] = owner.CreatePetByID(id).GetComponent<PetBehaviour>();
					}
				}
			}
			else if (levelId == 17)
			{
				// Level 17 keeps the created player but replaces its pets with one pet built from
				// a fixed skill set.
				UnloadPlayer(false,true);


				Dictionary<PetEvolveData.EvolveSkill,float> dic = new Dictionary<PetEvolveData.EvolveSkill, float>();
				dic.Add(PetEvolveData.EvolveSkill.E_RideAndSprint,0);
				dic.Add(PetEvolveData.EvolveSkill.E_Duration,0.5f);
				dic.Add(PetEvolveData.EvolveSkill.E_CollectGem,2f);
				dic.Add(PetEvolveData.EvolveSkill.E_StartEnergyFullAndRealeyes,0f);
				pb.FollowPets[0] = owner.CreatePetByID(1,dic).GetComponent<PetBehaviour>();
			}
		}
		
		pb.AnimStats.StopAnimation();

		// The trail component is attached in the callback only when quality is above Low;
		// otherwise pb.Effect is not set here.
		EffectAssetManager.CreateEffect("eat_jinbi_tuowei",pb.transform,(GameObject o) => 
		{
            if (RuntimeGlobalValue.QALevel != RuntimeGlobalValue.QualityLevel.Low)
            {
                pb.Effect = o.AddComponent<CoinEffectControl>();
            } 
		});
		
		// The camera is created before EasyTouch is pointed at it.
		RuntimeGlobalValue.FollowCameraObj = Object.Instantiate(AssetLoader.Instance.LoadAsset("Main3DCamera","Prefabs/")) as GameObject;
		
		EasyTouch.SetCamera(RuntimeGlobalValue.FollowCameraObj.camera);
		
		AudioController.Instance.SetAudioSource(pb.gameObject);

		RuntimeGlobalValue.GlbDirLit.gameObject.SetActive(false);

		owner.OneTurnData.Clear();

		// The state switch comes before the progress and points notifications, so the mode's Enter
		// runs first.
		if (GameFlow.Instance.mode == GameFlow.GameMode.Endless)
		{
			owner.SetState(G_EndlessMode.MODEID);
		}
		else
		{
			owner.SetState(G_LevelMode.MODEID);
		}
		
		UIManager.UIEventNotify(UIEventType.ShowRewardProgress,0.001f);
		UIManager.UIEventNotify(UIEventType.ShowPoints,0);
	}
	
	public override void Run(GameFlow owner)
	{
		base.Run(owner);
	}
	
	public override void Exit(GameFlow owner)
	{
		base.Exit(owner);
	}

	void UnloadPlayer(bool unloadPlayer,bool unloadPet)
	{
		if(unloadPet)
		{
			// Only the first three pet slots are checked.
			for(int i = 0 ; i < 3 ; i ++)
			{
				if(pb.FollowPets[i] != null)
				{
					Object.Destroy(pb.FollowPets[i].gameObject);
				}
			}
		}
		
		// After this, pb refers to a destroyed object until the caller assigns a new player.
		if(unloadPlayer)
		{
			Object.Destroy(pb.gameObject);
		}
	}
}
