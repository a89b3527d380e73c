using UnityEngine;

/// <summary>
/// Pet coming down; it keeps the end of its jump clip.
/// </summary>
public class Pet_FallState : FSMState<UnitBehaviour> {

	public Pet_FallState(long id):base(id){}

	public override void Enter(UnitBehaviour owner)
	{
		base.Enter(owner);
		owner.AnimStats.CrossAnimation("jump", WrapMode.ClampForever, 0, 0.2f, 1f);
	}
}
