using UnityEngine;

/// <summary>
/// Clip names of a runner's model and the calls that play them on its Animation. A clip the model
/// does not hold is skipped. While riding a pet (SetInRideState) the runner keeps its ride pose and
/// the mount plays the run and jump clips instead.
/// </summary>
public class AnimStats
{
	public Animation _animation;
	Animation _rideAnimation;

	public string runClip = "run";
	public string jump01Clip = "jump01";
	public string jump02Clip = "jump02";
	public string jump03Clip = "jump03";
	public string jump05Clip = "jump05";
	public string jump06Clip = "jump06";
	public string jumpFlyClip = "jumpfly";
	public string jumpFly2Clip = "jumpfly2";
	public string flyingClip = "fly";
	public string glidingClip = "gliding";
	public string slideClip = "slide";
	public string slideOutClip = "slide_out";
	public string slideRoadClip = "slideroad";
	public string standClip = "stand";
	public string staticClip = "static";
	public string deadClip = "dead";
	public string victoryClip = "victory";
	public string transformClip = "transform";
	public string chainingClip = "chaining";
	public string chaining02Clip = "chaining02";
	public string climbing01Clip = "climbing01";
	public string climbing02Clip = "climbing02";
	public string climbingLClip = "climbingL";
	public string climbingRClip = "climbingR";
	/// <summary>
	/// Clips of the ridden pet.
	/// </summary>
	public string rideRunClip = "run";
	public string rideJumpClip = "jump";

	public float fadeLength = 0.1f;

	public AnimStats(Animation animation)
	{
		_animation = animation;
	}

	/// <summary>
	/// Plays a clip on the given Animation with its wrap mode, layer and speed set first.
	/// </summary>
	static void CrossFade(Animation anim, string clip, WrapMode mode, int layer, float fade, float speed)
	{
		if (anim == null || string.IsNullOrEmpty(clip) || anim[clip] == null)
		{
			return;
		}
		anim[clip].wrapMode = mode;
		anim[clip].layer = layer;
		anim[clip].speed = speed;
		anim.CrossFade(clip, fade);
	}

	void Play(string clip, WrapMode mode, float speed = 1f, string rideClip = null)
	{
		if (_rideAnimation != null)
		{
			if (rideClip != null)
			{
				CrossFade(_rideAnimation, rideClip, mode, 0, fadeLength, speed);
			}
			return;
		}
		CrossFade(_animation, clip, mode, 0, fadeLength, speed);
	}

	public void CrossAnimation(string clip, WrapMode mode = WrapMode.Loop, int layer = 0, float fade = 0.1f, float speed = 1f)
	{
		CrossFade(_animation, clip, mode, layer, fade, speed);
	}

	/// <summary>
	/// A mount object makes the following moves play on the mount; null ends the ride.
	/// </summary>
	public void SetInRideState(GameObject mount)
	{
		_rideAnimation = mount != null ? mount.GetComponentInChildren<Animation>() : null;
	}

	public void MountAnimation(string clip)
	{
		CrossFade(_animation, clip, WrapMode.Loop, 0, fadeLength, 1f);
	}

	public void StopAnimation()
	{
		if (_animation != null)
		{
			_animation.Stop();
		}
	}

	public void RunAnimation()
	{
		Play(runClip, WrapMode.Loop, 1f, rideRunClip);
	}

	public void JumpAnimation01()
	{
		Play(jump01Clip, WrapMode.ClampForever, 1f, rideJumpClip);
	}

	public void JumpAnimation02()
	{
		Play(jump02Clip, WrapMode.ClampForever, 1f, rideJumpClip);
	}

	/// <summary>
	/// Short landing.
	/// </summary>
	public void JumpAnimation03()
	{
		Play(jump03Clip, WrapMode.Once);
	}

	/// <summary>
	/// Falling.
	/// </summary>
	public void JumpAnimation05()
	{
		Play(jump05Clip, WrapMode.Loop, 1f, rideJumpClip);
	}

	/// <summary>
	/// Long landing, after a double jump or the drop at the start of a run.
	/// </summary>
	public void JumpAnimation06(float speed)
	{
		Play(jump06Clip, WrapMode.Once, speed);
	}

	public void JumpFlyAnimation(float speed)
	{
		Play(jumpFlyClip, WrapMode.ClampForever, speed);
	}

	public void JumpFlyAnimation2()
	{
		Play(jumpFly2Clip, WrapMode.ClampForever);
	}

	public void FlyingAnimation()
	{
		Play(flyingClip, WrapMode.Loop);
	}

	public void GlidingAnimation()
	{
		Play(glidingClip, WrapMode.Loop);
	}

	public void SlideAnimation()
	{
		Play(slideClip, WrapMode.Loop);
	}

	public void Slide_Out_Animation()
	{
		Play(slideOutClip, WrapMode.Once);
	}

	public void SlideRoadAnimation()
	{
		Play(slideRoadClip, WrapMode.Loop);
	}

	public void StandAnimation()
	{
		Play(standClip, WrapMode.Loop);
	}

	public void StaticAnimation()
	{
		Play(staticClip, WrapMode.Loop);
	}

	public void DeadAnimation()
	{
		Play(deadClip, WrapMode.ClampForever);
	}

	public void VictoryAnimation()
	{
		Play(victoryClip, WrapMode.ClampForever);
	}

	public void TransformAnimation(float speed)
	{
		Play(transformClip, WrapMode.Once, speed);
	}

	public void ChainingAnimation()
	{
		Play(chainingClip, WrapMode.Loop);
	}

	public void ChainingAnimation02()
	{
		Play(chaining02Clip, WrapMode.ClampForever);
	}

	public void ClimbingAnimation01()
	{
		Play(climbing01Clip, WrapMode.Loop);
	}

	public void ClimbingAnimation02()
	{
		Play(climbing02Clip, WrapMode.Loop);
	}

	public void ClimbingAnimationL()
	{
		Play(climbingLClip, WrapMode.Once);
	}

	public void ClimbingAnimationR()
	{
		Play(climbingRClip, WrapMode.Once);
	}
}
