/*
 * Handles the second jump in the air: it sets JumpingFlag to 2, calls Jump with smaller arguments
 * than the first jump, and counts it toward double-jump tasks and achievements. The fall check
 * comes from P_JumpState.
 */
using UnityEngine;

public class P_Jump_2State : P_JumpState {

	public P_Jump_2State(long id):base(id){}

	public override void Enter(UnitBehaviour owner)
	{
		base.Enter(owner);
		owner.JumpingFlag = 2;
		owner.PawnContorl.Jump(5.34f,19f);
		owner.AnimStats.JumpAnimation02();
		GlobalEvent.NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType.DoubleJumpTimes,1);
		GlobalEvent.NotifyAchieveChanged(GameCommon.AchieveData.eAchieveConditionType.DoubleJumpTimes,1);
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
