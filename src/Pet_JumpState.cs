using UnityEngine;

/// <summary>
/// Pet jumping with the runner it carries.
/// </summary>
public class Pet_JumpState : FSMState<UnitBehaviour> {

	public Pet_JumpState(long id):base(id){}

	public override void Enter(UnitBehaviour owner)
	{
		base.Enter(owner);
		owner.AnimStats.CrossAnimation("jump", WrapMode.ClampForever, 0, 0.2f, 1f);
	}
}
