/*
 * Handles player death. Endless mode reads the ghost and relay item counts into flags, plays the
 * death sequence, and then offers ghost, relay or combined prompts followed by a diamond revive
 * prompt. If every offer is refused, it shows two gift screens and enters the run-end state. Level
 * mode plays the same sequence and then opens the level revive UI. Each UI step waits by polling
 * IsShowing once per frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameCommon;

public class P_DeadState : P_BaseState
{
	/// <summary>
	/// After OnEnterDead exactly one of these four flags is true. For example, ghost 2 and relay 0
	/// set showGhost, ghost 1 and relay 3 set both, and 0 and 0 set none.
	/// </summary>
	bool showGhost = false;
	bool showRelay = false;
	bool both = false;
	bool none = false;
	
	/// <summary>
	/// deadPos is the local player's position at the start of the death sequence. It is passed as
	/// the revive point to every revive.
	/// </summary>
	Vector3 deadPos;
	Vector3 revivePos;
	
	public P_DeadState(long id) : base(id)
	{
	}
	
	
	public override void Enter (UnitBehaviour owner)
	{
		base.Enter(owner);
		GlobalEvent.NotifyAchieveChanged(AchieveData.eAchieveConditionType.Death, 1);
		// In any other game mode only the death achievement is sent and no sequence runs.
		if(GameFlow.Instance.mode == GameFlow.GameMode.Endless)
		{
			OnEnterDead(owner);
		}
		else if(GameFlow.Instance.mode == GameFlow.GameMode.Level)
		{
			owner.StartCoroutine(OnDeadForLevel(owner));
		}
	}
	
	private void OnEnterDead(UnitBehaviour owner)
	{
		if(SaveDataManager.GhostDrugProCount > 0 &&
			SaveDataManager.RolerelayProCount <= 0)
		{
			showGhost = true;
			showRelay = false;
			none = false;
			both = false;
		}
		
		if(SaveDataManager.RolerelayProCount > 0 && 
			SaveDataManager.GhostDrugProCount <= 0)
		{
			showRelay = true;
			showGhost = false;
			none = false;
			both = false;
		}
		
		if(SaveDataManager.GhostDrugProCount > 0 && 
			SaveDataManager.RolerelayProCount > 0)
		{
			both = true;
			none = false; 
			showGhost = false;
			showRelay = false;
		}
		if(SaveDataManager.GhostDrugProCount <= 0 &&
			SaveDataManager.RolerelayProCount <= 0)
		{
			none = true;
			both = false;
			showGhost = false;
			showRelay = false;
		}
		
		
		if(owner.gameObject.GetComponent<SlideRoadController>() != null)
		{
			owner.gameObject.GetComponent<SlideRoadController>().SetControl();
		}
		
		if(owner.transform.gameObject.GetComponent<GhostControl>())
		{
			UnityEngine.Object.Destroy(owner.transform.gameObject.GetComponent<GhostControl>());
		}
		
		owner.StartCoroutine(OnDead(owner));
		SceneAssetManager.Instance.UpdateCache(true);
		SceneAssetManager.Instance.UpdateCache(true);
		System.GC.Collect();
	}
	
	private IEnumerator OnDeadForLevel(UnitBehaviour owner)
	{
		// Main task progress is cleared first. The level revive UI opens only after OnDeadAction
		// has fully finished.
		SaveDataManager.MainTaskProgress = 0f;
		yield return owner.StartCoroutine (OnDeadAction(owner));
		UIManager.Instance.ShowUI("UI_LevelRevive",null, UIManager.UIRootType.Normal);
	}
	
	
	private IEnumerator OnDeadAction(UnitBehaviour owner)
	{
		// deadPos is read from GameFlow's local player object, not from owner.
		deadPos = GameFlow.Instance.LocalPlayerObj.transform.position;
		CameraShake.SetShake(RuntimeGlobalValue.FollowCameraObj, 0.6f, true, 0.05f, false);
		
		CameraControl.BeginCA(CameraControl.CANames.CA_Dead);
		
		EffectAssetManager.CreateEffect("juese_sw_effect", deadPos, (GameObject o) => {
			EffectAssetManager.DestroyEffect(o, 0.5f);
		});
		
		
		// WaitForSeconds counts scaled time, so at 0.1 scale the 0.070 s wait lasts about 0.7 real
		// seconds. The whole sequence takes about 2.2 real seconds.
		Time.timeScale = 0.1f;
		RuntimeGlobalValue.FollowCamera.lookAtTarget = null;
		owner.PawnContorl.Move(1f);
		
		owner.AnimStats.DeadAnimation();
		
		AudioController.Instance.Play(SoundID.Dead, false, 2);

		yield return new WaitForSeconds(0.070f);
		Time.timeScale = 1f;

		yield return new WaitForSeconds(1.075f);
        // Nothing in this class turns pawn movement back on.
        owner.PawnContorl.enablePawnMove = false;

		yield return new WaitForSeconds(0.4f);
		
		AudioController.Instance.Play(SoundID.DeadHigh, SaveDataManager.CurrentRoleID, false, 2);
	}
	
	private IEnumerator OnDead(UnitBehaviour owner)
	{
		yield return owner.StartCoroutine (OnDeadAction(owner));
		
		// A StartSprintControl on the player skips every prompt. It is removed and the player is
		// revived at once with the diamond type.
		if(owner.GetComponent<StartSprintControl>())
		{
			UnityEngine.Object.Destroy(owner.GetComponent<StartSprintControl>() );
			AudioController.Instance.Play(SoundID.Revive, false, 2);
			ReviveControl.SetRevive(owner, ReviveControl.ReviveType.Diamond, deadPos, null);
			yield break;
		}
		
		bool useGhost = false;
		bool useRelay = false;
		if(showGhost)
		{
			// The callback only sets a local flag, and the loop below waits for UI_ActionPro to
			// close before acting on it. Any answer other than "ghost" falls through to the
			// diamond prompt.
			UI_ActionPro.ShowPro("actionGhost", (string b) => {
				if(b == "ghost")
				{
					useGhost = true;
				}
			});
			while(UIManager.Instance.IsShowing("UI_ActionPro")) yield return null;

			if(useGhost)
			{
				ReviveControl.SetRevive(owner, ReviveControl.ReviveType.Ghost, deadPos, null);
				yield break;
			}
		}
		if(showRelay)
		{
			UI_ActionPro.ShowPro("actionRelay", (string b) => {
				if(b == "relay")
				{
					useRelay = true;
				}
			});
			
			while(UIManager.Instance.IsShowing("UI_ActionPro")) yield return null;
			
			if(useRelay)
			{
				ReviveControl.SetRevive(owner, ReviveControl.ReviveType.Relay, deadPos, RuntimeGlobalValue.FollowCameraObj);
				yield break;
			}
		}
		
		// In the combined prompt relay is checked before ghost, so relay wins if both flags are
		// set.
		if(both)
		{
			UI_ActionPro.ShowPro("both", (string b) => {
				if(b == "relay")
				{
					useRelay = true;
				}
				if(b == "ghost")
				{
					useGhost = true;
				}
			});
			
			while(UIManager.Instance.IsShowing("UI_ActionPro")) yield return null;
			
			if(useRelay)
			{
				ReviveControl.SetRevive(owner, ReviveControl.ReviveType.Relay, deadPos, RuntimeGlobalValue.FollowCameraObj);
				yield break;
			}
			
			if(useGhost)
			{
				ReviveControl.SetRevive(owner, ReviveControl.ReviveType.Ghost, deadPos, null);
				yield break;
			}
		}
		
		// Every path that declined or dismissed the earlier offers reaches this prompt. Its
		// callback closes UI_Revive itself, which ends the wait loop below.
		bool buyRevive = false;
		UI_Revive.IsRevive((bool b) => {
			if(b)
			{
				buyRevive = true;
			}
			UIManager.Instance.CloseUI("UI_Revive", true);
		});
		while(UIManager.Instance.IsShowing("UI_Revive")) yield return null;
		
		if(buyRevive)
		{
			GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.Revive, 1);
			GlobalEvent.NotifyAchieveChanged(AchieveData.eAchieveConditionType.Revive, 1);
			JavaCommunication.Instance.OnTDEvent("钻石复活成功次数", "");
			AudioController.Instance.Play(SoundID.Revive, false, 2);
			ReviveControl.SetRevive(owner, ReviveControl.ReviveType.Diamond, deadPos, null);
		}
		else
		{
				// Without a revive, the big gift screen and then the luxury gift screen are shown
				// in turn. Each wait also holds until UI_TipFrame is closed.
				AudioController.Instance.Stop(1);
				AudioController.Instance.Play(SoundID.NoRevive, false, 2);
				UIManager.Instance.ShowUI("UI_GiftSend","BigGift", UIManager.UIRootType.Normal);
				while(UIManager.Instance.IsShowing("UI_GiftSend")) yield return null;
				while(UIManager.Instance.IsShowing("UI_TipFrame")) yield return null;
				UIManager.Instance.ShowUI("UI_GiftSend","luxuryGift", UIManager.UIRootType.Normal);
				while(UIManager.Instance.IsShowing("UI_GiftSend")) yield return null;
				UIManager.Instance.CloseUI("UI_GiftSend", true);
				while(UIManager.Instance.IsShowing("UI_TipFrame")) yield return null;
				
				(GameFlow.Instance.GetState(G_RunEndState.MODEID) as G_RunEndState).showReward = true;
				// showReward is set on the run-end state object before the switch, so the value is
				// in place when that state is entered.
				GameFlow.Instance.SetState(G_RunEndState.MODEID);
		}
	}
	
	public override void Run (UnitBehaviour owner)
	{
		base.Run (owner);
	}
	
	public override void Exit (UnitBehaviour owner)
	{
		base.Exit (owner);
	}
}
