/*
 * Carries the player forward at speed units per second by parenting it under a temporary object
 * that is created in Enter and destroyed in Exit. Touch-down gestures shift a vertical offset,
 * which is clamped to between 0 and maxOffet above the starting height. The global directional
 * light is turned to match the carrier while the state runs and restored on exit.
 */
using UnityEngine;

public class P_RewardTimeState : P_BaseState {

	public float speed = 4;
	const float maxOffet = 2f;
	float moveDeltaY = 0;
	Transform followTarget;
	Quaternion saveLightRotation;
	float startPosY;

	public P_RewardTimeState(long id):base(id){}

	public override void Enter(UnitBehaviour owner)
	{
		base.Enter(owner);

		// Exit removes this handler; without that, touches would keep changing moveDeltaY after
		// the state ends.
		EasyTouch.On_TouchDown += new EasyTouch.TouchDownHandler (On_TouchDown);
		if(RuntimeGlobalValue.GlbDirLit)
			saveLightRotation =  RuntimeGlobalValue.GlbDirLit.transform.rotation;
		owner.PawnContorl.enablePawnMove = false;
		owner.AnimStats.FlyingAnimation();
		followTarget = new GameObject("_TimeRewardObj").transform;
		followTarget.position = owner.transform.position;
		followTarget.rotation = owner.transform.rotation;
		owner.transform.parent = followTarget;
		owner.transform.localPosition = Vector3.zero;
		owner.transform.localRotation = Quaternion.identity;
		startPosY = followTarget.position.y;
		moveDeltaY = 0f;
	}

	void On_TouchDown(Gesture gesture)
	{
		if (gesture.deltaPosition.y > 0)
		{
			// Each event moves the offset by five times the frame time, about 0.08 at 60 fps.
			moveDeltaY += Time.deltaTime * 5f;
		}
		else if (gesture.deltaPosition.y < 0)
		{
			moveDeltaY -= Time.deltaTime * 5f;
		}
	}

	public override void Run(UnitBehaviour owner)
	{
		base.Run(owner);
		if(RuntimeGlobalValue.GlbDirLit)
			RuntimeGlobalValue.GlbDirLit.transform.rotation = followTarget.rotation;
		Vector3 pos = followTarget.position + Vector3.forward * speed * Time.deltaTime;
		// Only the clamped value is used, but moveDeltaY itself can grow past the limits.
		pos.y = startPosY + Mathf.Clamp(moveDeltaY,0,maxOffet);
		// MoveTowards limits movement to 10 units per second, so height changes are eased while
		// forward motion at speed 4 is kept in full.
		followTarget.position = Vector3.MoveTowards(followTarget.position,pos,Time.deltaTime * 10f);
	}

	public override void Exit(UnitBehaviour owner)
	{
		base.Exit(owner);
		EasyTouch.On_TouchDown -= new EasyTouch.TouchDownHandler (On_TouchDown);
		owner.PawnContorl.enablePawnMove = true;
		owner.PawnContorl.fallSpeed = 0;
		owner.JumpingFlag = 0;
		owner.transform.parent = null;
		GameObject.Destroy(followTarget.gameObject);
		if(RuntimeGlobalValue.GlbDirLit)
			RuntimeGlobalValue.GlbDirLit.transform.rotation = saveLightRotation;
	}
}
