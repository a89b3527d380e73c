using UnityEngine;

/// <summary>
/// Pet running (or flying) along with the runner.
/// </summary>
public class Pet_RunState : FSMState<UnitBehaviour> {

	public Pet_RunState(long id):base(id){}

	public override void Enter(UnitBehaviour owner)
	{
		base.Enter(owner);
		owner.AnimStats.CrossAnimation("run", WrapMode.Loop, 0, 0.2f, 1f);
	}
}
