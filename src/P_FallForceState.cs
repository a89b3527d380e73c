/*
 * Switches the player straight on to eFall, then sets pawn gravity to 19.6 and fall speed to -5
 * after that request.
 */
using UnityEngine;


public class P_FallForceState : P_BaseState
{
	public P_FallForceState(long id) : base (id){}

	public override void Enter (UnitBehaviour owner)
	{
		base.Enter(owner);
		owner.SetState((long)PlayerState.eFall);
		owner.PawnContorl.gravity = 19.6f;
		owner.PawnContorl.fallSpeed = -5f;
	}
	
	public override void Exit (UnitBehaviour owner)
	{
		base.Exit (owner);
	}
}
