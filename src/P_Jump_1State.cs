/*
 * Handles the first jump from the ground. A coroutine records the starting height, sets
 * JumpingFlag to 1, plays a climbing or normal jump animation, applies the jump and reports it to
 * task and achievement tracking.
 */
using UnityEngine;
using System.Collections;
using GameCommon;

public class P_Jump_1State : P_JumpState {
	//是否是跳台跳跃
	public bool isClimbingJump = false;
	bool startFall = false;

	public P_Jump_1State(long id):base(id){}

	public override void Enter(UnitBehaviour owner)
	{
		base.Enter(owner);
		startFall = false;
		owner.StartCoroutine(OnEnter(owner));
	}

	IEnumerator OnEnter(UnitBehaviour owner)
	{
		owner.JumpStartlevel = owner.transform.position.y;
		owner.JumpingFlag = 1;
		if (isClimbingJump)
		{
			// The flag is cleared once used, so it has to be set again before each climbing jump.
			isClimbingJump = false;
			if (owner.PawnContorl.pawnPitch == 0)
			{
				owner.AnimStats.ClimbingAnimationR();
			}
			else
			{
				owner.AnimStats.ClimbingAnimationL();
			}
			owner.PawnContorl.Jump(8f,27f);
			startFall = true;
		}
		else
		{
			owner.AnimStats.JumpAnimation01();
			owner.PawnContorl.Jump(8f,27f);
			startFall = true;
		}
		GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.JumpTimes,1);
		GlobalEvent.NotifyAchieveChanged(AchieveData.eAchieveConditionType.JumpTimes,1);
		yield return null;
	}
	
	public override void Run(UnitBehaviour owner)
	{
		// The base fall check is held back until the coroutine has applied the jump.
		if(startFall)
			base.Run(owner);
	}

	public override void Exit(UnitBehaviour owner)
	{
		base.Exit(owner);
	}
}
