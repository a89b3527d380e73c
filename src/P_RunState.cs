/*
 * Handles running on the ground. Enter resumes movement at the current speed, or at the default
 * when the speed is zero or useDefaultSpeedFlag is set, and resets JumpingFlag. If the pawn is
 * pitched, Enter also levels it and swings the normal camera back.
 */
using UnityEngine;
using GameCommon;

public class P_RunState : P_BaseState {

	public bool useDefaultSpeedFlag = false;

	public P_RunState(long id):base(id){}

	public override void Enter(UnitBehaviour owner)
	{
		base.Enter(owner);
		if(owner.PawnContorl.moveSpeed == 0 || useDefaultSpeedFlag)
		{
			useDefaultSpeedFlag = false;
			owner.PawnContorl.MoveDefault();
		}
		else
		{
			owner.PawnContorl.Move();
		}
		owner.AnimStats.RunAnimation();
		owner.JumpingFlag = 0;
		if(owner.PawnContorl.pawnPitch != 0)
		{
			owner.PawnContorl.SetRotation(0);
			if(RuntimeGlobalValue.FollowCamera is FollowCamera_Normal)
			{
				(RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).SwicthToOtherSide(0);
			}
		}
	}

	public override void Run(UnitBehaviour owner)
	{
		base.Run(owner);
	}

	public override void Exit(UnitBehaviour owner)
	{
		base.Exit(owner);
	}
}
