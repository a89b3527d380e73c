using UnityEngine;
using System.Collections;

/// <summary>
/// Airborne descent state. Lands on the first grounded frame, switches to eRun and plays a
/// landing animation chosen by how many jumps preceded the fall.
/// </summary>
public class P_FallState : P_BaseState {

	FollowCamera_Normal _camera;
	float lastJumpFlag;
	Transform cachedTranform;
	bool isExiting = false;

	public P_FallState(long id):base(id){}

	public override void Enter(UnitBehaviour owner)
	{
		base.Enter(owner);
		if (owner.JumpingFlag == 0 || owner.JumpingFlag == 1)
		{
			owner.AnimStats.JumpAnimation05();
		}
		// Fall gravity is roughly double the normal 9.8 set in Exit, so descents are faster than
		// the rise.
		owner.PawnContorl.gravity=19f;
		_camera = RuntimeGlobalValue.FollowCamera as FollowCamera_Normal;
		cachedTranform = owner.transform;
		isExiting = false;

	}

	public override void Run(UnitBehaviour owner)
	{
		base.Run(owner);
		owner.PawnContorl.ShadowDepth(3);
		// isExiting guards against replaying the landing sound and coroutine on later grounded
		// frames before the state change takes effect.
		if (!isExiting && owner.PawnContorl.isGrounded)
		{
			AudioController.Instance.Play(GameCommon.SoundID.Landing, false, 4);
			isExiting = true;
			// Captured before SetState(eRun), because the next state may reset JumpingFlag.
			lastJumpFlag = owner.JumpingFlag;
			owner.SetState((long)PlayerState.eRun);
			owner.PawnContorl.fallSpeed = 0;

			owner.AnimStats.StopAnimation();
			owner.StartCoroutine(CheckExiting(owner));
		}
	}

	IEnumerator CheckExiting(UnitBehaviour owner)
	{
		EffectAssetManager.CreateEffect("luodi_yanchen_all",owner.transform.position,(o)=>{EffectAssetManager.DestroyEffect(o,1f);});

		// Flags above 1 mean a double or later jump, which gets the longer landing animation of
		// 0.367 s instead of 0.067 s.
		if (lastJumpFlag > 1)
		{
			owner.AnimStats.JumpAnimation06(1f);
			yield return new WaitForSeconds(0.367f);
		}
		else
		{
			owner.AnimStats.JumpAnimation03();
			yield return new WaitForSeconds(0.067f);
		}

		// RunAnimation is only resumed if nothing else changed the state during the wait.
		if (owner.CurrentState == (long)PlayerState.eRun)
		{
			owner.AnimStats.RunAnimation();
		}

		yield return null;
	}

	public override void Exit(UnitBehaviour owner)
	{
		base.Exit(owner);
		owner.PawnContorl.fallSpeed = 0;
		owner.PawnContorl.gravity=9.8f;
	}
}
