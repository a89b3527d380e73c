/*
 * Handles a crouch slide. Enter saves the character controller's size, shrinks it to a height of
 * 0.3 with a matching center, plays the slide animation and counts the slide. Once SlideFlag is 1,
 * Run casts upward and switches to eRun when there is room for the saved height. Exit restores the
 * height and center.
 */
using UnityEngine;
using GameCommon;

public class P_SlideState : P_BaseState {

	float saveHeight;
	float saveRadius,newHeight = 0.3f;
	Vector3 saveCenter = Vector3.zero;

	float timer;

	GameObject effectObj;

	public P_SlideState(long id):base(id){}

	public override void Enter(UnitBehaviour owner)
	{
		base.Enter(owner);
		owner.SlideFlag = 0;
		owner.AnimStats.SlideAnimation();

		saveHeight = owner.PawnContorl.controller.height;
		saveCenter = owner.PawnContorl.controller.center;
		saveRadius = owner.PawnContorl.controller.radius;
		timer = 0;
		owner.PawnContorl.controller.height = newHeight;
		// A center at half the new height keeps the bottom of the capsule at the feet; a height of
		// 0.3 gives a center of 0.15.
		owner.PawnContorl.controller.center = Vector3.up * newHeight * 0.5f;
		EffectAssetManager.CreateEffect("huachan_yanchen_all",owner.transform,(o)=>
			{
				effectObj = o;
			});
		GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.SlumpTimes,1);
		GlobalEvent.NotifyAchieveChanged(AchieveData.eAchieveConditionType.GlideTimes,1);
	}

	public override void Run(UnitBehaviour owner)
	{
		base.Run(owner);
		if (owner.SlideFlag == 1)
		{
			RaycastHit hit;
			int mask = 1025;
			bool checkTop = Physics.Raycast(owner.transform.position + Vector3.forward * saveRadius, Vector3.up, out hit, 10f, mask);
			// The player stands up when nothing is hit within 10 units, or when the first hit is
			// farther away than the saved height.
			if ( (checkTop && hit.distance > saveHeight) || !checkTop)
			{
				owner.SetState((long)PlayerState.eRun);
			} 
		}
	}

	public override void Exit(UnitBehaviour owner)
	{
		base.Exit(owner);
		if(effectObj)
			EffectAssetManager.DestroyEffect(effectObj,0);
		owner.PawnContorl.controller.height = saveHeight;
		owner.PawnContorl.controller.center = saveCenter;
		owner.AnimStats.Slide_Out_Animation ();
	}
}
