using UnityEngine;

/// <summary>
/// Base of the runner and its pets. It owns the state machine (the runner's P_* states; pets
/// register their own), the Pawn that moves the runner and the clip calls of its model. The runner
/// also takes its swipes here: up jumps (also off a climbing wall; then double jump, a third jump with
/// a pet's E_AddJump3, then glide), down slides.
/// </summary>
public class UnitBehaviour : FSMOwner<UnitBehaviour>
{
	/// <summary>
	/// 0 on the ground, 1..3 after the first..third jump, 2 after a launch; -1 in a puddle.
	/// </summary>
	public int JumpingFlag = 0;
	public float JumpStartlevel = 0;
	/// <summary>
	/// 0 while a slide must go on; 1 lets P_SlideState stand up once there is headroom.
	/// </summary>
	public int SlideFlag = 0;
	public bool ringRoadState = false;
	/// <summary>
	/// How long a swipe-down slide lasts before the runner may stand up again.
	/// </summary>
	public float slideTime = 0.8f;

	float slideTimer = 0;

	public Pawn PawnContorl { get; private set; }

	public AnimStats AnimStats { get; private set; }

	protected override void SetUpFSM()
	{
		base.SetUpFSM();
		PawnContorl = GetComponent<Pawn>();
		AnimStats = new AnimStats(GetComponentInChildren<Animation>());
		AddStates();
	}

	protected virtual void AddStates()
	{
		AddState(new P_RunState((long)PlayerState.eRun));
		AddState(new P_Jump_1State((long)PlayerState.eJump_1));
		AddState(new P_Jump_2State((long)PlayerState.eJump_2));
		AddState(new P_Jump_3State((long)PlayerState.eJump_3));
		AddState(new P_Jump_MonsterState((long)PlayerState.eJump_Monster));
		AddState(new P_SlideState((long)PlayerState.eSlide));
		AddState(new P_StandState((long)PlayerState.eStand));
		AddState(new P_FlyState((long)PlayerState.eFly));
		AddState(new P_JumpFlyState((long)PlayerState.eJumpFly));
		AddState(new P_GlidingState((long)PlayerState.eGliding));
		AddState(new P_DeadState((long)PlayerState.eDead));
		AddState(new P_MoveToState((long)PlayerState.eMoveTo));
		AddState(new P_FallState((long)PlayerState.eFall));
		AddState(new P_FallForceState((long)PlayerState.eFallForce));
		AddState(new P_TravelTimeState((long)PlayerState.eTimetravel));
		AddState(new P_ChainingState((long)PlayerState.eChaining));
		AddState(new P_ClimbingWallState((long)PlayerState.eClimbingWall));
		AddState(new P_RewardTimeState((long)PlayerState.eRewardTime));
		AddState(new P_GraspingRopeState((long)PlayerState.eGraspingRope));
		// Waiting (the intro of a run) has no behaviour of its own.
		AddState(new P_BaseState((long)PlayerState.eWait));
		AddState(new P_SlideRoadState((long)PlayerState.eSlideRoad));
		AddState(new P_IdleState((long)PlayerState.eIdle));
		// A puddle forces the running player into the slide with PerformTransition.
		AddTransition((long)PlayerState.eRun, (long)PlayerState.eSlide);
	}

	protected virtual void OnEnable()
	{
		EasyTouch.On_SwipeEnd += On_SwipeEnd;
	}

	protected virtual void OnDisable()
	{
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
	}

	public override void Update()
	{
		base.Update();
		OnUpdate();
	}

	protected virtual void OnUpdate()
	{
		if (PawnContorl == null)
		{
			return;
		}
		long state = CurrentState;
		if (state == (long)PlayerState.eSlide && SlideFlag == 0)
		{
			slideTimer += Time.deltaTime;
			if (slideTimer >= slideTime)
			{
				SlideFlag = 1;
			}
		}
		else
		{
			slideTimer = 0;
		}

		// Running off an edge turns into a fall once the runner has been dropping for a moment.
		if (state == (long)PlayerState.eRun && PawnContorl.enablePawnMove && !PawnContorl.isGrounded && PawnContorl.fallSpeed < -2f)
		{
			SetState((long)PlayerState.eFall);
		}
	}

	void On_SwipeEnd(Gesture gesture)
	{
		if (PawnContorl == null)
		{
			return;
		}
		// While the guide's finger waits for a jump or a slide (its status 0), only that move counts.
		if (GameFlow.Instance.CurrentState == G_GuideMode.MODEID && (SaveDataManager.FingerGuide_JumpStatus == 0 && gesture.swipe != EasyTouch.SwipeType.Up || SaveDataManager.FingerGuide_SlideStatus == 0 && gesture.swipe != EasyTouch.SwipeType.Down))
		{
			return;
		}
		long state = CurrentState;
		// Hanging from a rope, a swipe lets go: the rope node he hangs from tells its rope.
		if (state == (long)PlayerState.eGraspingRope)
		{
			transform.parent.GetComponent<RopeNodeControl>().CatoffRope();
			return;
		}
		if (gesture.swipe == EasyTouch.SwipeType.Up)
		{
			if (state == (long)PlayerState.eRun || state == (long)PlayerState.eSlide || state == (long)PlayerState.eSlideRoad || state == (long)PlayerState.eClimbingWall)
			{
				SetState((long)PlayerState.eJump_1);
			}
			else if (state == (long)PlayerState.eJump_1 || (state == (long)PlayerState.eFall && JumpingFlag >= 0 && JumpingFlag <= 1))
			{
				SetState((long)PlayerState.eJump_2);
			}
			else if (state == (long)PlayerState.eJump_2 || (state == (long)PlayerState.eFall && JumpingFlag == 2))
			{
				SetState(HasJump3() ? (long)PlayerState.eJump_3 : (long)PlayerState.eGliding);
			}
			else if (state == (long)PlayerState.eJump_3 || (state == (long)PlayerState.eFall && JumpingFlag == 3))
			{
				SetState((long)PlayerState.eGliding);
			}
		}
		else if (gesture.swipe == EasyTouch.SwipeType.Down)
		{
			if (state == (long)PlayerState.eRun)
			{
				SetState((long)PlayerState.eSlide);
			}
		}
	}

	/// <summary>
	/// A following pet with the E_AddJump3 evolution gives the runner a third jump.
	/// </summary>
	bool HasJump3()
	{
		PlayerBehaviour pb = this as PlayerBehaviour;
		if (pb == null || pb.FollowPets == null)
		{
			return false;
		}
		foreach (PetBehaviour p in pb.FollowPets)
		{
			if (p != null && p.ExtraSkills != null && p.ExtraSkills.ContainsKey(GameCommon.PetEvolveData.EvolveSkill.E_AddJump3))
			{
				return true;
			}
		}
		return false;
	}
}
