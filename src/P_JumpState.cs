/*
 * Base state for the jump variants. Enter spawns a dust effect that destroys itself after a
 * second, choosing the effect by whether this is P_Jump_1State, and sometimes plays a
 * role-specific jump voice. Run switches to eFall once fallSpeed turns negative.
 */
using UnityEngine;
using GameCommon;

public class P_JumpState : P_BaseState {

	public P_JumpState(long id):base(id){}

	public override void Enter(UnitBehaviour owner)
	{
		base.Enter(owner);
		if (this is P_Jump_1State)
		{
			EffectAssetManager.CreateEffect("up01_yanchen_all",owner.transform.position,(o)=>{EffectAssetManager.DestroyEffect(o,1f);});
		}
		else
		{
			AudioController.Instance.Play(SoundID.Jump2, false, 4);
			EffectAssetManager.CreateEffect("up02_yanchen_all",owner.transform.position,(o)=>{EffectAssetManager.DestroyEffect(o,1f);});
		}
			
		// Range(0,101) returns 0 to 100 inclusive, so 11 of 101 values, about 11%, play the sound.
		int radom = UnityEngine.Random.Range(0,101);
		if(radom <= 10)
		{
			AudioController.Instance.Play(SoundID.JumpHigh,SaveDataManager.CurrentRoleID, false, 2);
		}
	}

	public override void Run(UnitBehaviour owner)
	{
		base.Run(owner);
		owner.PawnContorl.ShadowDepth(2);
		if (owner.PawnContorl.fallSpeed < 0)
		{
			owner.SetState((long)PlayerState.eFall);
		}
	}

	public override void Exit(UnitBehaviour owner)
	{
		base.Exit(owner);
	}
}
