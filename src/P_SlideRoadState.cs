/*
 * Sets SlideFlag to 1 on the owner and plays the road slide animation; Run and Exit are left to
 * the base state.
 */
using UnityEngine;
using GameCommon;

public class P_SlideRoadState : P_BaseState {

	public P_SlideRoadState(long id):base(id){}

	public override void Enter(UnitBehaviour owner)
	{
		base.Enter(owner);
		owner.SlideFlag = 1;


		owner.AnimStats.SlideRoadAnimation();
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
