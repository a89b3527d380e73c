using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A pet taken along on a run. It follows the runner at a fixed offset, plays its run, jump, fall
/// and stand clips through its own states, and charges its skill: the energy fills in SkillCoolDown
/// seconds (gems add E_CollectGem seconds), the bar is shown on UI_Main, and the pet button
/// ("Pet_Skill_Used" with this pet's type) starts PetSkillControl when it is full.
/// </summary>
public class PetBehaviour : UnitBehaviour
{
	public int PetID;
	public GameCommon.PetType PType;
	public GameCommon.PetSkillType SkillType;
	public float SkillData;
	public float SkillCoolDown;
	public float SkillDuration;
	public Dictionary<GameCommon.PetEvolveData.EvolveSkill, float> ExtraSkills = new Dictionary<GameCommon.PetEvolveData.EvolveSkill, float>();
	/// <summary>
	/// Ground pets run on the floor; the others fly.
	/// </summary>
	public bool IsGrounded;
	public bool isFollow = false;

	bool petRenderOff = false;
	PlayerBehaviour followTarget;
	Vector3 followPos;
	float followTime;
	float energy = 0;
	float lastProgress = -1;

	public bool PetRenderOff
	{
		get { return petRenderOff; }
		set
		{
			petRenderOff = value;
			foreach (Renderer r in GetComponentsInChildren<Renderer>())
			{
				r.enabled = !value;
			}
		}
	}

	/// <summary>
	/// The "true eye" evolution shows hidden missiles.
	/// </summary>
	public bool isRealeyes
	{
		get { return ExtraSkills != null && ExtraSkills.ContainsKey(GameCommon.PetEvolveData.EvolveSkill.E_StartEnergyFullAndRealeyes); }
	}

	protected override void AddStates()
	{
		AddState(new Pet_RunState((long)PetState.eRun));
		AddState(new Pet_JumpState((long)PetState.eJump));
		AddState(new Pet_FallState((long)PetState.eFall));
		AddState(new Pet_StandState((long)PetState.eStand));
	}

	protected override void OnEnable()
	{
		GlobalEvent.Instance.Subscribe(GlobalEventKey.PetSkillUsed, OnSkillUsed);
	}

	protected override void OnDisable()
	{
		GlobalEvent.Instance.Unsubscribe(GlobalEventKey.PetSkillUsed, OnSkillUsed);
	}

	/// <summary>
	/// The creator sets the skill values after AddComponent, so the evolutions are applied here:
	/// E_CoolDown takes seconds off the cooldown, E_Duration adds seconds to the skill, and the
	/// start-energy evolutions fill the bar at once.
	/// </summary>
	void Start()
	{
		float v;
		if (ExtraSkills != null)
		{
			if (ExtraSkills.TryGetValue(GameCommon.PetEvolveData.EvolveSkill.E_CoolDown, out v))
			{
				SkillCoolDown = Mathf.Max(0, SkillCoolDown - v);
			}
			if (ExtraSkills.TryGetValue(GameCommon.PetEvolveData.EvolveSkill.E_Duration, out v))
			{
				SkillDuration += v;
			}
			if (ExtraSkills.ContainsKey(GameCommon.PetEvolveData.EvolveSkill.E_StartEnergyFull) || isRealeyes)
			{
				energy = SkillCoolDown;
			}
		}
		SetState((long)PetState.eRun);
	}

	protected override void OnUpdate()
	{
		if (PType != GameCommon.PetType.Skill && PType != GameCommon.PetType.Mount)
		{
			return;
		}
		if (GameFlow.Instance == null || GameFlow.Instance.CurrentMode == null || GetComponent<PetSkillControl>() != null)
		{
			return;
		}
		energy = Mathf.Min(energy + Time.deltaTime, SkillCoolDown);
		float progress = SkillCoolDown > 0 ? energy / SkillCoolDown : 1f;
		// Sent when the value changes, and again while UI_Main's button is off: every show of
		// UI_Main hides the buttons until a value arrives.
		UI_Main main = UIManager.Instance.GetUI("UI_Main") as UI_Main;
		if (main == null || !main.IsShowing)
		{
			return;
		}
		UISprite sprite = PType == GameCommon.PetType.Skill ? main.petSkillSprite : main.petMountSprite;
		if (progress != lastProgress || !sprite.transform.parent.gameObject.activeSelf)
		{
			UIManager.UIEventNotify(PType == GameCommon.PetType.Skill ? UIEventType.CD_PetSkill : UIEventType.CD_PetMount, progress);
			lastProgress = progress;
		}
	}

	void OnSkillUsed(string eventId, object para)
	{
		if (!(para is GameCommon.PetType) || (GameCommon.PetType)para != PType)
		{
			return;
		}
		if (energy < SkillCoolDown || GetComponent<PetSkillControl>() != null || !GameFlow.Instance.LocalPlayerObj)
		{
			return;
		}
		// One pet of a kind answers a press.
		PlayerBehaviour pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
		if (pb != null)
		{
			foreach (PetBehaviour p in pb.FollowPets)
			{
				if (p != null && p != this && p.PType == PType && p.GetComponent<PetSkillControl>() != null)
				{
					return;
				}
			}
		}
		energy = 0;
		lastProgress = -1;
		gameObject.AddComponent<PetSkillControl>().Begin(this);
	}

	public void SetFollow(PlayerBehaviour pb, Vector3 localPos, float time = 0.2f)
	{
		followTarget = pb;
		followPos = localPos;
		followTime = time;
		isFollow = true;
		if (time <= 0 && pb != null)
		{
			transform.position = pb.transform.position + pb.transform.rotation * localPos;
			transform.rotation = pb.transform.rotation;
		}
	}

	void LateUpdate()
	{
		// The pet is placed by hand; its body must not fall on its own.
		Rigidbody body = GetComponent<Rigidbody>();
		if (body != null)
		{
			body.useGravity = false;
		}
		if (!isFollow || followTarget == null)
		{
			return;
		}
		Vector3 target = followTarget.transform.position + followTarget.transform.rotation * followPos;
		// A ground pet keeps its height while the runner jumps or falls, and takes his height again
		// when he lands or is carried (a ride, a rope).
		if (IsGrounded && followTarget.PawnContorl.enablePawnMove && !followTarget.PawnContorl.isGrounded)
		{
			target.y = transform.position.y;
		}
		if (followTime <= 0)
		{
			transform.position = target;
		}
		else
		{
			transform.position = Vector3.Lerp(transform.position, target, Mathf.Clamp01(Time.deltaTime / followTime));
		}
		transform.rotation = followTarget.transform.rotation;
	}

	/// <summary>
	/// A coin the runner takes feeds the first pet: its intimacy grows by a quarter (type 3).
	/// </summary>
	public void EatCoin()
	{
		PetAssetManager.Instance.SetPetIntimate(PetID, 3);
	}

	public void EatGem(ScenceInteractItem item)
	{
		float v;
		if (ExtraSkills != null && ExtraSkills.TryGetValue(GameCommon.PetEvolveData.EvolveSkill.E_CollectGem, out v))
		{
			energy = Mathf.Min(energy + v, SkillCoolDown);
		}
	}
}
