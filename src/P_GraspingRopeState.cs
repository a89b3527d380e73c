/*
 * Hangs the player from a rope node given by SetParam, which has to be called before Enter because
 * Enter parents the transform under target. The player slides along the rope at fallSpeed until
 * local x reaches locPos, then snaps there and switches to the hanging animation. Exit releases
 * the rope and restores rotation, movement and camera follow before unparenting.
 */
using UnityEngine;

public class P_GraspingRopeState : P_BaseState {

	RopeNodeControl target;
	bool posOk = false;
	float fallSpeed = 3.5f;
	float catOff = 10f;
	float locPos = -1.72f;

	public P_GraspingRopeState(long id):base(id){}

	void Reset()
	{
		posOk = false;
		fallSpeed = 3.5f;
		catOff = 1000f;
	}

	public void SetParam(RopeNodeControl ropeNode)
	{
		target = ropeNode;
	}

	public override void Enter(UnitBehaviour owner)
	{
		base.Enter(owner);
		Reset();
		RuntimeGlobalValue.FollowCamera.enableFollow = false;
		owner.transform.parent = target.transform;
		owner.transform.localPosition = new Vector3(owner.transform.localPosition.x,-0.1f,0);
		owner.transform.localEulerAngles = new Vector3(-90,-90,0);
		owner.PawnContorl.enablePawnMove = false;
		owner.PawnContorl.fallSpeed = 0;
		owner.JumpingFlag = 0;

		owner.AnimStats.ChainingAnimation02();
	}

	public override void Run(UnitBehaviour owner)
	{
		base.Run(owner);
		if (!target)
			return;
		if (!posOk)
		{
			// With the -90,-90 local rotation set in Enter, Translate(Vector3.down) in self space
			// moves along the parent's negative x, so localPosition.x falls toward locPos.
			if(owner.transform.localPosition .x <= locPos)
			{
				var pos = new Vector3(locPos,owner.transform.localPosition.y,owner.transform.localPosition.z);
				owner.transform.localPosition = pos;
				owner.AnimStats.ChainingAnimation();
				posOk = true;
			}
			else
				owner.transform.Translate(Vector3.down * fallSpeed * Time.deltaTime);
		}

	}

	public override void Exit(UnitBehaviour owner)
	{
		base.Exit(owner);
		if (target)
			target.OuttoRope();
		owner.PawnContorl.SetRotation(0);
		owner.transform.rotation = Quaternion.identity;
		RuntimeGlobalValue.FollowCamera.enableFollow = true;
		owner.PawnContorl.enablePawnMove = true;
		owner.transform.parent = null;
	}
}
