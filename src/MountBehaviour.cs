using UnityEngine;

/// <summary>
/// The mount ridden in reward mode. It is created under the runner; the runner's model sits on it
/// seatHeight up, and the mount plays its own clips.
/// </summary>
public class MountBehaviour : MonoBehaviour
{
	/// <summary>
	/// The mount's two skills from the mount table.
	/// </summary>
	public int SkillOne;
	public int SkillTwo;
	public float seatHeight = 0.5f;

	Transform riderModel;
	Vector3 riderPos;

	public void SetPlayerPosition(PlayerBehaviour pb)
	{
		if (pb.AnimStats._animation == null)
		{
			return;
		}
		riderModel = pb.AnimStats._animation.transform;
		riderPos = riderModel.localPosition;
		riderModel.localPosition = riderPos + Vector3.up * seatHeight;
	}

	public void SetMountAnimation(string name, WrapMode mode)
	{
		Animation anim = GetComponentInChildren<Animation>();
		if (anim == null || anim[name] == null)
		{
			return;
		}
		anim[name].wrapMode = mode;
		anim.CrossFade(name);
	}

	/// <summary>
	/// Puts the runner's model back on its feet and removes the mount.
	/// </summary>
	public void RemovePlayerFromMount(PlayerBehaviour pb)
	{
		if (riderModel != null)
		{
			riderModel.localPosition = riderPos;
			riderModel = null;
		}
		if (pb.RideMount == this)
		{
			pb.RideMount = null;
		}
		transform.parent = null;
		Destroy(gameObject);
	}
}
