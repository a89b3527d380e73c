/*
 * Player state that carries the pawn in a fixed direction at a set speed while normal pawn
 * movement is off. It plays a lead-in chaining animation before the looping one. SetParam must be
 * called before entry for its direction and speed to apply. Pawn movement is turned back on in
 * Exit.
 */
using UnityEngine;
using System.Collections;

public class P_ChainingState : P_BaseState
{
    private float moveSpeed = 4f;
    private Vector3 moveDir = Vector3.zero;

    public P_ChainingState(long id) : base(id)
	{
	}
	
	public void SetParam(Vector3 dir, string speed)
	{
		// A null or empty speed keeps the previous value, which is 4 at first. A non-numeric
		// string makes Convert.ToSingle throw.
		if( !string.IsNullOrEmpty(speed) ) 
            this.moveSpeed = System.Convert.ToSingle(speed);
		
		moveDir = dir;
	}
	
	public override void Enter (UnitBehaviour owner)
	{
		base.Enter(owner);
		owner.PawnContorl.enablePawnMove = false;
		owner.PawnContorl.fallSpeed = 0.0f;
		owner.PawnContorl.moveSpeed = this.moveSpeed;
		owner.JumpingFlag = 0;
		owner.StartCoroutine(OnEnter(owner));
	}
	
	private IEnumerator OnEnter(UnitBehaviour owner)
	{
		owner.AnimStats.ChainingAnimation02();
		yield return new WaitForSeconds(1.067f);
		// This skips the looping animation if the player left eChaining during the 1.067 s
		// lead-in.
		if(owner.CurrentState == (long)PlayerState.eChaining)
		{
			owner.AnimStats.ChainingAnimation();
		}
	}
	
	public override void Run (UnitBehaviour owner)
	{
		base.Run(owner);
		// Translate works in local space by default, so moveDir is relative to the player's
		// facing. For example, speed 4 at 60 fps moves about 0.067 units per frame.
		owner.transform.Translate(moveDir * this.moveSpeed * Time.deltaTime);
	}
	
	public override void Exit (UnitBehaviour owner)
	{
		base.Exit (owner);
		owner.PawnContorl.enablePawnMove = true;
	}
}
