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
		
		PlayerBehaviour pb = owner.gameObject.GetComponent<PlayerBehaviour>();
		owner.StartCoroutine(OnEnter(pb));		
	}
	
	private IEnumerator OnEnter(PlayerBehaviour pb)
	{
		#region Pet_Mount
		// The player state is read before the wait; pets that are mounts get that state 0.3 s
		// later.
		GameCommon.PetState state = GameCommon.PetState.eStand;
		
		// Player states not listed leave mounts in eStand.
		switch((GameCommon.PlayerState)pb.CurrentState)
		{
		case GameCommon.PlayerState.eRun:
            state = GameCommon.PetState.eRun;
            break;
		case GameCommon.PlayerState.eJump_1:
			state = GameCommon.PetState.eJump;
			break;
		case GameCommon.PlayerState.eStand:
			state = GameCommon.PetState.eStand;
			break;
		case GameCommon.PlayerState.eFall:
			state = GameCommon.PetState.eFall;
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
