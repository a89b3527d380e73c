/*
 * Player state for climbing a wall. Gravity is off and the pawn slides down at a fixed speed, and
 * the pitch given through SetParam picks the climb animation. On exit the same pitch restores the
 * facing and moves the follow camera to the matching side.
 */
using UnityEngine;

public class P_ClimbingWallState : P_BaseState
{
	private float pitch;
	
	public P_ClimbingWallState(long id) : base(id)
	{
	}

	public void SetParam(float p)
	{
		pitch = p;
	}
	
	public override void Enter (UnitBehaviour owner)
	{
		base.Enter (owner);
		owner.PawnContorl.movingDir = Vector3.zero;
		owner.PawnContorl.useGravity = false;
		owner.PawnContorl.fallSpeed = -2f;
		owner.JumpingFlag = 0;
		// Only a pitch of exactly 180 picks the first climb animation; every other value picks the
		// second.
		if (pitch == 180) {
			owner.AnimStats.ClimbingAnimation01 ();
		} else {
			owner.AnimStats.ClimbingAnimation02 ();
		}
		
		FollowCamera_Normal cam = RuntimeGlobalValue.FollowCamera as FollowCamera_Normal;
		if(cam != null)
		{
			cam.ForceSmoothY = true;
			// ForceSmoothY stays on only until this CustomerUpdateMono timer fires its callback.
			CustomerUpdateMono.Instance.SetTimer(1, () =>
				{
					cam.ForceSmoothY = false;
				});
		}
	}
	
	public override void Run (UnitBehaviour owner)
	{
		base.Run(owner);
		
		// Touching ground only switches the camera and the animation; this method never changes
		// the state itself.
		if(owner.PawnContorl.isGrounded)
		{
			CameraControl.BeginCA(CameraControl.CANames.CA_Static);
			owner.AnimStats.StaticAnimation();
		}
	}
	
	public override void Exit (UnitBehaviour owner)
	{
		base.Exit (owner);
		
		owner.PawnContorl.useGravity = true;
		owner.PawnContorl.movingDir = Vector3.forward;
		owner.PawnContorl.SetRotation(pitch, false);
		
		FollowCamera_Normal cam = RuntimeGlobalValue.FollowCamera as FollowCamera_Normal;
		if(cam != null)
		{
			cam.SwicthToOtherSide(pitch);
		}
		ClimbingWallControl ctr = owner.GetComponent<ClimbingWallControl>();
		// A ClimbingWallControl on the owner marks a climb that began from a wall. It is removed,
		// and the eJump_1 state, which the cast requires to be a P_Jump_1State, is flagged as a
		// climbing jump.
		if(ctr)
		{
			UnityEngine.Object.Destroy(ctr);
			(owner.GetState((long)PlayerState.eJump_1) as P_Jump_1State).isClimbingJump = true;
		}
	}
}
