// Stand-in for WhiteCat's TweenInterpolator (WhiteCat tween/path toolkit): a 0..1 clock running linearly over its duration while playing, wrapped by its wrap mode.
using System;
using UnityEngine;

namespace WhiteCat
{
	public class TweenInterpolator : MonoBehaviour
	{
		public float duration = 1f;
		public WrapMode wrapMode = WrapMode.Once;
		public bool isPlaying;

		/// <summary>
		/// Raised each time the end is reached.
		/// </summary>
		public event Action onArriveAtEnding;

		float time;
		bool backward;

		/// <summary>
		/// Progress 0..1.
		/// </summary>
		public float normalizedTime
		{
			get { return duration > 0f ? Mathf.Clamp01(time / duration) : 1f; }
		}

		void Update()
		{
			if (!isPlaying)
				return;
			time += backward ? -Time.deltaTime : Time.deltaTime;
			if (!backward && time >= duration)
			{
				if (wrapMode == WrapMode.Loop)
					time = duration > 0f ? time - duration : 0f;
				else if (wrapMode == WrapMode.PingPong)
					backward = true;
				else
				{
					// Once, ClampForever and Stop hold the end value and stop.
					time = duration;
					isPlaying = false;
				}
				if (onArriveAtEnding != null)
					onArriveAtEnding();
			}
			else if (backward && time <= 0f)
			{
				time = 0f;
				backward = false;
			}
		}
	}
}
