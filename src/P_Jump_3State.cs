/*
 * Handles the third jump with the same Jump call and animation as the second, but sets JumpingFlag
 * to 3 and notifies no tasks or achievements.
 */
using UnityEngine;
using GameCommon;

public class P_Jump_3State : P_JumpState 
{
	public P_Jump_3State(long id):base(id){}
	
	public override void Enter(UnitBehaviour owner)
	{
		base.Enter(owner);
		owner.JumpingFlag = 3;
		owner.PawnContorl.Jump(5.34f,19f);
		owner.AnimStats.JumpAnimation02();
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
