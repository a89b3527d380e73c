/*
 * Stops the pawn by setting moveSpeed to zero and plays the stand animation; P_RunState later
 * treats a zero speed as the cue to use the default speed.
 */
using UnityEngine;

public class P_StandState : P_BaseState {

	public P_StandState(long id):base(id){}
    
	public override void Enter(UnitBehaviour owner)
	{
		base.Enter(owner);
		owner.PawnContorl.moveSpeed = 0;
		owner.AnimStats.StandAnimation();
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
