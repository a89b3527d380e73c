// Stand-in for WhiteCat's TweenPathDriver (WhiteCat tween/path toolkit): moves the PathDriver beside it from one length to another as its interpolator runs.
using UnityEngine;

namespace WhiteCat
{
	public class TweenPathDriver : MonoBehaviour
	{
		public TweenInterpolator interpolator;
		public float from;
		public float to;

		PathDriver driver;

		void LateUpdate()
		{
			if (interpolator == null)
				return;
			if (driver == null)
				driver = GetComponent<PathDriver>();
			if (driver != null)
				driver.location = Mathf.Lerp(from, to, interpolator.normalizedTime);
		}
	}
}
