using UnityEngine;

/// <summary>
/// Running through the travel scenes at travel speed. Each SpeedupControl on the runner adds one
/// step to speedFactor while it lasts, and every step adds addSpeed.
/// </summary>
public class P_TravelTimeState : P_BaseState {

	public int speedFactor = 0;
	public float travelSpeed = 7f;
	public float addSpeed = 3.5f;

	public P_TravelTimeState(long id):base(id){}

	public override void Enter(UnitBehaviour owner)
	{
		base.Enter(owner);
		owner.JumpingFlag = 0;
		owner.PawnContorl.Move(travelSpeed + speedFactor * addSpeed);
		owner.AnimStats.RunAnimation();
	}

	public override void Run(UnitBehaviour owner)
	{
		base.Run(owner);
		owner.PawnContorl.moveSpeed = travelSpeed + speedFactor * addSpeed;
	}

	public override void Exit(UnitBehaviour owner)
	{
		base.Exit(owner);
	}
}
