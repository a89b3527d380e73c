// Stand-in for WhiteCat's BezierPath (WhiteCat tween/path toolkit): a path through a list of local points, walked by length along straight segments.
using System.Collections.Generic;
using UnityEngine;

namespace WhiteCat
{
	public class BezierPath : MonoBehaviour
	{
		/// <summary>
		/// The path's points, local to this object.
		/// </summary>
		public List<Vector3> points = new List<Vector3>();

		public float pathTotalLength
		{
			get
			{
				float length = 0f;
				for (int i = 1; i < points.Count; i++)
					length += Vector3.Distance(WorldPoint(i - 1), WorldPoint(i));
				return length;
			}
		}

		Vector3 WorldPoint(int i)
		{
			return transform.TransformPoint(points[i]);
		}

		/// <summary>
		/// The world point at that length from the start (clamped to the path), and the direction
		/// of the segment it lies on.
		/// </summary>
		public Vector3 GetPoint(float length, out Vector3 direction)
		{
			direction = Vector3.forward;
			if (points.Count == 0)
				return transform.position;
			if (points.Count == 1)
				return WorldPoint(0);
			for (int i = 1; i < points.Count; i++)
			{
				Vector3 a = WorldPoint(i - 1);
				Vector3 b = WorldPoint(i);
				float seg = Vector3.Distance(a, b);
				if (seg > 0f)
					direction = (b - a) / seg;
				if (length <= seg || i == points.Count - 1)
					return seg > 0f ? Vector3.Lerp(a, b, Mathf.Clamp01(length / seg)) : b;
				length -= seg;
			}
			return WorldPoint(points.Count - 1);
		}
	}
}
