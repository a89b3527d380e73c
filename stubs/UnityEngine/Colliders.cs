// Stand-in for UnityEngine.Collider, BoxCollider, SphereCollider, MeshCollider and
// CharacterController (Unity 4 engine): each collider is a world-space box (its shape's bounds);
// a CharacterController moves freely sideways and stops on solid colliders below it.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>The Rigidbody on this object or the nearest parent that has one.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		/// <summary>World-space box around the collider.</summary>
		public Bounds bounds { get { return WorldBounds(); } }

		internal virtual Bounds WorldBounds() { return WorldBox(Vector3.zero, Vector3.one); }

		// The box (localCenter, localSize) in this object's space, as an axis-aligned world box.
		internal Bounds WorldBox(Vector3 localCenter, Vector3 localSize)
		{
			Transform t = transform;
			Vector3 s = t.lossyScale;
			Vector3 half = new Vector3(Mathf.Abs(localSize.x * s.x), Mathf.Abs(localSize.y * s.y), Mathf.Abs(localSize.z * s.z)) * 0.5f;
			Quaternion r = t.rotation;
			Vector3 ext = half;
			if (Mathf.Abs(r.w) < 0.99999f)
			{
				Vector3 ax = r * Vector3.right, ay = r * Vector3.up, az = r * Vector3.forward;
				ext = new Vector3(
					Mathf.Abs(ax.x) * half.x + Mathf.Abs(ay.x) * half.y + Mathf.Abs(az.x) * half.z,
					Mathf.Abs(ax.y) * half.x + Mathf.Abs(ay.y) * half.y + Mathf.Abs(az.y) * half.z,
					Mathf.Abs(ax.z) * half.x + Mathf.Abs(ay.z) * half.y + Mathf.Abs(az.z) * half.z);
			}
			return new Bounds(t.TransformPoint(localCenter), ext * 2f);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Bounds WorldBounds() { return WorldBox(center, size); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override Bounds WorldBounds()
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
		}
	}

	public class MeshCollider : Collider
	{
		// Set by the view: the mesh's box size (no mesh data here).
		public Vector3 size = Vector3.one;

		internal override Bounds WorldBounds() { return WorldBox(Vector3.zero, size); }
	}

	public class CharacterController : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		public float stepOffset = 0.3f;

		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }

		internal override Bounds WorldBounds()
		{
			return WorldBox(center, new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f));
		}

		/// <summary>
		/// Moves by motion. Sideways nothing stops it; going down (or standing) it lands on the highest
		/// solid collider top under it, between its feet + stepOffset and its feet + motion.y.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			Transform t = transform;
			Vector3 start = t.position;
			Vector3 delta = motion;
			CollisionFlags flags = CollisionFlags.None;
			bool grounded = false;
			if (motion.y <= 0f)
			{
				Bounds b = WorldBounds();
				b.center += new Vector3(motion.x, 0f, motion.z);
				float top;
				if (Physics.GroundBelow(t, b, motion.y, stepOffset, out top))
				{
					delta.y = top - b.min.y;
					flags |= CollisionFlags.Below;
					grounded = true;
				}
			}
			t.position = start + delta;
			float dt = Time.deltaTime;
			velocity = dt > 0f ? delta / dt : Vector3.zero;
			isGrounded = grounded;
			return flags;
		}
	}
}
