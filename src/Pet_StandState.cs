using UnityEngine;

/// <summary>
/// Pet standing still with the runner.
/// </summary>
public class Pet_StandState : FSMState<UnitBehaviour> {

	public Pet_StandState(long id):base(id){}

	public override void Enter(UnitBehaviour owner)
	{
		base.Enter(owner);
		owner.AnimStats.CrossAnimation("stand", WrapMode.Loop, 0, 0.2f, 1f);
	}
}
