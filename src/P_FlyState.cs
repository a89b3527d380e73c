using UnityEngine;

/// <summary>
/// Flight with pawn movement disabled. The model faces the direction of travel, measured from
/// frame-to-frame position change.
/// </summary>
public class P_FlyState : P_BaseState {

	private GameObject effectObj;
	private Transform cachedTransform;

	Vector3 lastPos = Vector3.zero;

	public P_FlyState(long id):base(id){}

	public override void Enter(UnitBehaviour owner)
	{
		base.Enter(owner);
		owner.PawnContorl.enablePawnMove = false;
		owner.AnimStats.FlyingAnimation();
		if (RuntimeGlobalValue.FollowCamera is FollowCamera_Normal)
		{
			(RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).ForceSmoothY = true;
		}
		AudioController.Instance.Play(GameCommon.SoundID.StartGliding, false, 4);
		// effectObj is assigned asynchronously by the callback, so Exit may destroy null if it
		// comes first; an effect that comes after the flight has ended is destroyed at once.
		EffectAssetManager.CreateEffect("ggtx_feixing_all",EffectAssetManager.PlayerMountPoint.mp_back,owner.transform,(o)=>{effectObj = o; if (owner.CurrentState != ID) GameObject.Destroy(o);});
		SceneAssetManager.Instance.UpdateCache(true);
	}

	public override void Run(UnitBehaviour owner)
	{
		base.Run(owner);

		if (cachedTransform == null)
			cachedTransform = owner.transform;

		Vector3 offsetPos = cachedTransform.position - lastPos;
		lastPos = cachedTransform.position;

		// Rotation is only updated when x or z moved, which avoids LookRotation on a zero
		// vector.
		if (offsetPos.x != 0 || offsetPos.z != 0)
			owner.AnimStats._animation.transform.rotation = Quaternion.LookRotation(new Vector3(offsetPos.x, 0, offsetPos.z));
	}

	public override void Exit(UnitBehaviour owner)
	{
		base.Exit(owner);
		if (RuntimeGlobalValue.FollowCamera is FollowCamera_Normal)
		{
			(RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).ForceSmoothY = false;
		}
		owner.PawnContorl.enablePawnMove = true;
		owner.AnimStats._animation.transform.rotation = Quaternion.identity;
		GameObject.Destroy(effectObj);
	}
}
