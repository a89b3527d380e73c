/*
 * Turns a fall into a slow glide by zeroing fall speed and dropping gravity to 0.8, then eases a
 * fixed camera offset each frame toward a point 1.5 units along x from the normal camera position.
 * Once the pawn is grounded, it switches to eRun. On exit, gravity returns to 9.8 and, for a
 * FollowCamera_Normal camera, a coroutine on the owner moves the offset back to the normal
 * position.
 */
using UnityEngine;
using System.Collections;
using GameCommon;

public class P_GlidingState : P_BaseState 
{
	Vector3 farV3 = FollowCameraBase.camPos_Normal + new Vector3(1.5f,0,0);

	Vector3 curV3 = FollowCameraBase.camPos_Normal;

	public P_GlidingState(long id):base(id){}

	public override void Enter(UnitBehaviour owner)
	{
		base.Enter(owner);
		owner.PawnContorl.fallSpeed = 0;
		owner.PawnContorl.gravity=0.8f;
		owner.AnimStats.GlidingAnimation();
		if (RuntimeGlobalValue.FollowCamera is FollowCamera_Normal)
		{
			(RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).ForceSmoothY = true;
		}
		AudioController.Instance.Play(SoundID.StartGliding, false, 3);
	}

	public override void Run(UnitBehaviour owner)
	{
		base.Run(owner);
		if (RuntimeGlobalValue.FollowCamera is FollowCamera_Normal)
		{
			(RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).FixCamera(curV3,FollowCameraBase.camRot_Normal,owner.transform,0.06f);
			
			// MoveTowards moves curV3 at most 2 units per second, so the full 1.5-unit shift takes
			// 0.75 s; the value is kept in a field, so it carries over between frames.
			curV3 = Vector3.MoveTowards(curV3,farV3,Time.deltaTime * 2f);
		}
		
		if (owner.PawnContorl.isGrounded)
		{
			owner.SetState((long)PlayerState.eRun);
		}
	}

	public override void Exit(UnitBehaviour owner)
	{
		base.Exit(owner);
		if (RuntimeGlobalValue.FollowCamera is FollowCamera_Normal)
		{
			(RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).ForceSmoothY = false;
			owner.StartCoroutine(OnExit(owner));
		}
		owner.PawnContorl.gravity=9.8f;
	}

	IEnumerator OnExit(UnitBehaviour owner)
	{
		// Exact equality can end the loop because MoveTowards lands exactly on the target once it
		// is within one step; at 5 units per second the 1.5-unit return takes about 0.3 s.
		while (curV3 != FollowCameraBase.camPos_Normal)
		{
			(RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).FixCamera(curV3,FollowCameraBase.camRot_Normal,owner.transform,0.03f);
			curV3 = Vector3.MoveTowards(curV3,FollowCameraBase.camPos_Normal,Time.deltaTime * 5f);
			yield return null;
		}
	}
}
