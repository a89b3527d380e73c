/*
 * Has no behavior of its own; Enter, Run and Exit only call the base state.
 */
using UnityEngine;

public class P_MoveToState : P_BaseState {

	public P_MoveToState(long id):base(id){}

	public override void Enter(UnitBehaviour owner)
	{
		base.Enter(owner);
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
