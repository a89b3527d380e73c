/*
 * Drives a launched flight. SetParam stores the animation choice, a duration and whether to add a
 * trail effect, and Enter applies them while disabling pawn movement and smoothing the camera's
 * vertical follow. Run turns the animation model each frame to face the horizontal direction of
 * travel. Exit restores movement and the model's rotation, sets JumpingFlag to 2, and starts a
 * coroutine that fades the trail's tint alpha before destroying it.
 */
using UnityEngine;
using System.Collections;
using System;

public class P_JumpFlyState : P_BaseState {

	bool showEffect;
	float  jumpTime = 1;

	GameObject effect_caihong;
	Transform cachedTransform;

	int jumpAnimationId = 1;
	Vector3 lastPos = Vector3.zero;

	public P_JumpFlyState(long id):base(id){}

	public void SetParam(string param,float time,bool effect = false)
	{
		if(!string.IsNullOrEmpty(param))
		{
			// Any numeric string other than "1" makes Enter use JumpFlyAnimation2.
			jumpAnimationId = Convert.ToInt32(param);
		}
		else
		{
			jumpAnimationId = 1;
		}

		jumpTime = time;
		showEffect = effect;
	}

	public override void Enter(UnitBehaviour owner)
	{
		base.Enter(owner);
		// A trail left from an earlier flight is destroyed before a new one is requested.
		if(effect_caihong)
			EffectAssetManager.DestroyEffect(effect_caihong,0);
		if(showEffect)
		{
			EffectAssetManager.CreateEffect("tanqi_tuowei",owner.transform,(o)=>
				{
					effect_caihong = o;
				});
		}
		owner.PawnContorl.enablePawnMove = false;
		owner.PawnContorl.fallSpeed = 0;
		owner.JumpingFlag = 0;


		if(jumpAnimationId == 1)
		{
			// Speed is 0.733 divided by jumpTime, so a longer flight plays slower; for example, a
			// jumpTime of 1.466 gives 0.5.
			float flySpeed = 0.733f / jumpTime;
			owner.AnimStats.JumpFlyAnimation(flySpeed);
		}
		else
		{
			owner.AnimStats.JumpFlyAnimation2();
		}

		if (RuntimeGlobalValue.FollowCamera is FollowCamera_Normal)
		{
			(RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).ForceSmoothY = true;
		}
		AudioController.Instance.Play(GameCommon.SoundID.Fly, false, 4);
		if(owner.PawnContorl.pawnPitch != 0)
		{
			owner.PawnContorl.SetRotation(0);
			if(RuntimeGlobalValue.FollowCamera is FollowCamera_Normal)
			{
				(RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).SwicthToOtherSide(0);
			}
		}

		// The scene cache update runs only for flights longer than half a second.
		if(jumpTime > 0.5f)
		{
			SceneAssetManager.Instance.UpdateCache(true);
		}
	}

	public override void Run(UnitBehaviour owner)
	{
		base.Run(owner);

		if (cachedTransform == null)
			cachedTransform = owner.transform;

		Vector3 offsetPos = cachedTransform.position - lastPos;
		lastPos = cachedTransform.position;
		// A zero xz offset would pass a zero vector to LookRotation, so the rotation is kept then.
		if (offsetPos.x != 0 || offsetPos.z != 0)
			owner.AnimStats._animation.transform.rotation = Quaternion.LookRotation(new Vector3(offsetPos.x, 0, offsetPos.z));
	}

	public override void Exit(UnitBehaviour owner)
	{
		base.Exit(owner);
		// The coroutine runs on the owner, so the fade goes on after this state has ended.
		owner.StartCoroutine(OnExit());
		if (RuntimeGlobalValue.FollowCamera is FollowCamera_Normal)
		{
			(RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).ForceSmoothY = false;
		}
		owner.PawnContorl.enablePawnMove = true;
		owner.AnimStats._animation.transform.rotation = Quaternion.identity;
		// If P_FallState comes next, a JumpingFlag of 2 makes it skip JumpAnimation05 on entry and
		// use the longer JumpAnimation06 on landing.
		owner.JumpingFlag = 2;
	}

	IEnumerator OnExit()
	{
		if(!effect_caihong)
			yield break;
		TrailRenderer[] renders =  effect_caihong.GetComponentsInChildren<TrailRenderer>();
		float alp = 255f;
		// Each pass reads the tint alpha and lowers it by 0.5 per second. The loop ends when the
		// last renderer that was read reaches zero or the effect object is gone.
		while(alp > 0 && effect_caihong)
		{
			for (int i = 0; i < renders.Length; i++) 
			{
				if(renders[i])
				{
					alp = renders[i].sharedMaterial.GetColor("_TintColor").a;
					alp = Mathf.MoveTowards(alp,0,Time.deltaTime * 0.5f);
					float r = renders[i].sharedMaterial.GetColor("_TintColor").r;
					
					float g = renders[i].sharedMaterial.GetColor("_TintColor").g;
					
					float b = renders[i].sharedMaterial.GetColor("_TintColor").b;
					
					renders[i].material.SetColor("_TintColor",new Color(r,g,b,alp));
				}
			}
			yield return null;
		}
		EffectAssetManager.DestroyEffect(effect_caihong,0);
	}
}
