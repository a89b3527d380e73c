/*
 * A jump variant whose SetParam flag adds a timed effect on Enter. Otherwise it starts a
 * ground-style jump, recording the start height and JumpingFlag 1, with 6.5 as the first Jump
 * argument where P_Jump_1State uses 8, and reports only the task.
 */
using UnityEngine;

public class P_Jump_MonsterState : P_JumpState 
{
	bool isMonster;

	public P_Jump_MonsterState(long id):base(id){}
	
	public void SetParam(bool b)
	{
		isMonster = b;
	}

	public override void Enter(UnitBehaviour owner)
	{
		base.Enter(owner);
		if(isMonster)
		{
			EffectAssetManager.CreateEffect("effect_ct01_all",owner.transform.position,(o)=>{EffectAssetManager.DestroyEffect(o,1f);});
		}
		owner.JumpStartlevel = owner.transform.position.y;
		owner.JumpingFlag = 1;
		owner.PawnContorl.Jump(6.5f,27f);
		owner.AnimStats.JumpAnimation01();
		GlobalEvent.NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType.JumpTimes,1);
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
