// Stand-in for WhiteCat's PathDriver (WhiteCat tween/path toolkit): puts its object at a length along a path, turned to the path's direction unless rotation is ignored.
using UnityEngine;

namespace WhiteCat
{
	public class PathDriver : MonoBehaviour
	{
		public BezierPath path;
		public RotationMode rotationMode = RotationMode.Ignore;

		float length;

		/// <summary>
		/// Length from the start of the path; setting it moves the object.
		/// </summary>
		public float location
		{
			get { return length; }
			set
			{
				length = value;
				if (path == null)
					return;
				Vector3 direction;
				transform.position = path.GetPoint(length, out direction);
				if (rotationMode != RotationMode.Ignore && direction != Vector3.zero)
					transform.rotation = Quaternion.LookRotation(direction, Vector3.up);
			}
		}
	}
}
