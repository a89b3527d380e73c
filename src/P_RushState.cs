/*
 * Has no behavior of its own; each override only calls the matching base state method.
 */
using UnityEngine;
using GameCommon;

public class P_RushState : P_BaseState {

	public P_RushState(long id):base(id){}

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
