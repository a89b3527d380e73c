/*
 * Base for the player's FSM states. Entering any derived state records the owner in _pb and starts
 * a coroutine that maps the player's state to a pet state. After 0.3 s that pet state is sent to
 * each mount pet following the player. The switch runs when StartCoroutine is called, before the
 * first yield, so it reads the state at entry time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class P_BaseState : FSMState<UnitBehaviour>
{
	public P_BaseState(long id) : base (id)
	{
	}

	protected UnitBehaviour _pb = null;
	public override void Enter (UnitBehaviour owner)
	{
		base.Enter (owner);
		_pb = owner;
		
		// The owner's GameObject must also carry a PlayerBehaviour, because OnEnter reads its
		// state and pets without a null check.
		PlayerBehaviour pb = owner.gameObject.GetComponent<PlayerBehaviour>();
		owner.StartCoroutine(OnEnter(pb));		
	}
	
	private IEnumerator OnEnter(PlayerBehaviour pb)
	{
		#region Pet_Mount
		// Player states not listed below, such as eChaining or eDead, leave the mount in eStand.
		PetState state = PetState.eStand;
		
		switch((PlayerState)pb.CurrentState)
		{
		case PlayerState.eRun:
            state = PetState.eRun;
            break;
		case PlayerState.eJump_1:
			state = PetState.eJump;
			break;
		case PlayerState.eStand:
			state = PetState.eStand;
			break;
		case PlayerState.eFall:
			state = PetState.eFall;
			break;
		}
		
		yield return new WaitForSeconds(0.3f);
		foreach(PetBehaviour p in pb.FollowPets)
		{
			if(p != null)
			{
				if(p.PType == GameCommon.PetType.Mount)
				{
					p.SetState((int)state);
				}
			}
		}
		#endregion
	}
}
