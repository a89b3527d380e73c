/*
 * Waits until the pawn controller reports ground contact, then switches to eRun; Enter and Exit
 * only call the base state.
 */
using UnityEngine;

public class P_IdleState : P_BaseState {

	public P_IdleState(long id):base(id){}

	public override void Enter(UnitBehaviour owner)
	{
		base.Enter(owner);
	}

	public override void Run(UnitBehaviour owner)
	{
		base.Run(owner);
		if (owner.PawnContorl.isGrounded)
		{
			owner.SetState((long)PlayerState.eRun);
		}
	}

	public override void Exit(UnitBehaviour owner)
	{
		base.Exit(owner);
	}
}
