// Stand-in for UnityEngine.Physics, Rigidbody and Collision (Unity 4 engine): plain physics over
// collider world boxes. Raycast/RaycastAll/OverlapSphere test the boxes with layer masks. Step(),
// called by the frame loop once per fixed step, moves the Rigidbodies (velocity, gravity, forces;
// a body with a solid collider stops on solid colliders below) and sends OnTriggerEnter/Exit or
// OnCollisionEnter/Exit for the overlapping pairs where one side moves.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public float drag;
		public bool useGravity = true;
		public bool isKinematic;

		Vector3 m_Force;

		/// <summary>A continuous force: applied over the next fixed step (velocity += force / mass * dt).</summary>
		public void AddForce(Vector3 force) { m_Force += force; }

		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }

		/// <summary>
		/// Integrate only moves the body. It never pushes against other colliders, bounces or
		/// turns, and the only contact it handles is stopping a falling body on a solid top below
		/// it. Unity's Rigidbody resolves contacts on every side and also rotates.
		/// </summary>
		internal void Integrate(float dt)
		{
			if (isKinematic) { m_Force = Vector3.zero; return; }
			if (dt <= 0f) return;
			if (useGravity) velocity += Physics.gravity * dt;
			velocity += m_Force / (mass > 0f ? mass : 1f) * dt;
			m_Force = Vector3.zero;
			if (drag > 0f) velocity *= Mathf.Clamp01(1f - drag * dt);
			Vector3 delta = velocity * dt;
			if (delta.y < 0f)
			{
				// Lands on solid ground only with a solid collider of its own.
				bool any = false;
				Bounds b = new Bounds();
				foreach (Collider c in gameObject.GetComponentsInChildren<Collider>())
				{
					if (!Physics.Usable(c) || c.isTrigger) continue;
					if (!any) { b = c.bounds; any = true; }
					else b.Encapsulate(c.bounds);
				}
				float top;
				if (any)
				{
					b.center += new Vector3(delta.x, 0f, delta.z);
					if (Physics.GroundBelow(transform, b, delta.y, 0f, out top))
					{
						delta.y = top - b.min.y;
						velocity = new Vector3(velocity.x, 0f, velocity.z);
					}
				}
			}
			transform.position += delta;
		}
	}

	/// <summary>
	/// Only collider and relativeVelocity are filled in. Unity's Collision also gives the contact
	/// points, which this stub does not have.
	/// </summary>
	public class Collision
	{
		public Collider collider { get; internal set; }
		public Vector3 relativeVelocity { get; internal set; }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = -1;

		static readonly Vector3 s_DefaultGravity = new Vector3(0f, -9.81f, 0f);
		public static Vector3 gravity = s_DefaultGravity;

		// How far inside a box a ray may start and still hit its surface (at distance 0).
		const float SurfaceTolerance = 1E-03f;

		struct Pair
		{
			public Collider a;
			public Collider b;
			public Pair(Collider a, Collider b) { this.a = a; this.b = b; }
		}

		sealed class PairComparer : IEqualityComparer<Pair>
		{
			public bool Equals(Pair x, Pair y) { return ReferenceEquals(x.a, y.a) && ReferenceEquals(x.b, y.b); }
			public int GetHashCode(Pair p) { return RuntimeHelpers.GetHashCode(p.a) * 31 + RuntimeHelpers.GetHashCode(p.b); }
		}

		sealed class RefComparer<T> : IEqualityComparer<T> where T : class
		{
			public bool Equals(T x, T y) { return ReferenceEquals(x, y); }
			public int GetHashCode(T o) { return RuntimeHelpers.GetHashCode(o); }
		}

		// Current touching pairs (first collider: the mover) -> true when a trigger is involved.
		static Dictionary<Pair, bool> s_Contacts = new Dictionary<Pair, bool>(new PairComparer());

		// Colliders in the scene, looked up once per frame (and at every Step).
		static readonly List<Collider> s_All = new List<Collider>();
		static int s_AllFrame = int.MinValue;

		static Physics()
		{
			Host.OnReset += () =>
			{
				s_Contacts.Clear();
				s_All.Clear();
				s_AllFrame = int.MinValue;
				gravity = s_DefaultGravity;
			};
		}

		static List<Collider> Colliders(bool refresh)
		{
			if (refresh || s_AllFrame != Host.Frame)
			{
				s_All.Clear();
				s_All.AddRange(Object.FindObjectsOfType<Collider>());
				s_AllFrame = Host.Frame;
			}
			return s_All;
		}

		internal static bool Usable(Collider c)
		{
			return c != null && c.enabled && c.gameObject.activeInHierarchy;
		}

		static bool InMask(Collider c, int layerMask)
		{
			return (layerMask & (1 << c.gameObject.layer)) != 0;
		}

		static bool IsUnder(Transform t, Transform root)
		{
			for (; t != null; t = t.parent)
			{
				if (t == root) return true;
			}
			return false;
		}

		/// <summary>
		/// The highest top of a solid collider (not a trigger, not a CharacterController, not under self)
		/// under the box b whose top lies between b's bottom + down (down &lt;= 0) and b's bottom + up.
		/// </summary>
		internal static bool GroundBelow(Transform self, Bounds b, float down, float up, out float top)
		{
			float bottom = b.min.y;
			Vector3 lo = b.min, hi = b.max;
			top = float.MinValue;
			bool found = false;
			foreach (Collider c in Colliders(false))
			{
				if (c == null || c.isTrigger || c is CharacterController || !Usable(c) || IsUnder(c.transform, self)) continue;
				Bounds o = c.bounds;
				Vector3 olo = o.min, ohi = o.max;
				if (ohi.x <= lo.x || olo.x >= hi.x || ohi.z <= lo.z || olo.z >= hi.z) continue;
				float t = ohi.y;
				if (t > bottom + up + 1E-04f || t < bottom + down - 1E-04f) continue;
				if (t > top) { top = t; found = true; }
			}
			return found;
		}

		// Ray against box: distance to its surface (0 when the ray starts on it); false when the ray
		// starts inside or misses within maxDistance.
		static bool RayBox(Bounds b, Vector3 o, Vector3 d, float maxDistance, out float dist, out Vector3 normal)
		{
			dist = 0f;
			normal = Vector3.zero;
			Vector3 lo = b.min, hi = b.max;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1E-09f)
				{
					if (o[i] < lo[i] - SurfaceTolerance || o[i] > hi[i] + SurfaceTolerance) return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i];
				float t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin)
				{
					tmin = t1;
					normal = Vector3.zero;
					normal[i] = d[i] > 0f ? -1f : 1f;
				}
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (tmax < 0f || tmin < -SurfaceTolerance || tmin > maxDistance) return false;
			dist = Mathf.Max(tmin, 0f);
			return true;
		}

		/// <summary>
		/// Each collider is tested by its world bounds box. A sphere, capsule, mesh or rotated box
		/// is therefore hit where its axis-aligned box is, not on its real shape as in Unity.
		/// </summary>
		static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, bool firstOnly)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 d = direction.normalized;
			if (d == Vector3.zero) return hits;
			RaycastHit best = new RaycastHit();
			bool any = false;
			foreach (Collider c in Colliders(false))
			{
				if (!Usable(c) || !InMask(c, layerMask)) continue;
				float dist;
				Vector3 n;
				if (!RayBox(c.bounds, origin, d, maxDistance, out dist, out n)) continue;
				RaycastHit h = new RaycastHit { point = origin + d * dist, normal = n, distance = dist, collider = c };
				if (!firstOnly) hits.Add(h);
				else if (!any || dist < best.distance) { best = h; any = true; }
			}
			if (firstOnly)
			{
				if (any) hits.Add(best);
			}
			else hits.Sort((x, y) => x.distance.CompareTo(y.distance));
			return hits;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(origin, direction, distance, layerMask, true).Count > 0;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit> hits = Cast(origin, direction, distance, layerMask, true);
			hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
			return hits.Count > 0;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);
		}

		public static bool Raycast(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(ray.origin, ray.direction, distance, layerMask);
		}

		/// <summary>Every hit along the ray, nearest first.</summary>
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layermask = DefaultRaycastLayers)
		{
			return Cast(origin, direction, distance, layermask, false).ToArray();
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance = Mathf.Infinity, int layermask = DefaultRaycastLayers)
		{
			return RaycastAll(ray.origin, ray.direction, distance, layermask);
		}

		/// <summary>The colliders whose box comes within radius of position.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
		{
			List<Collider> list = new List<Collider>();
			foreach (Collider c in Colliders(false))
			{
				if (!Usable(c) || !InMask(c, layerMask)) continue;
				Bounds b = c.bounds;
				Vector3 lo = b.min, hi = b.max;
				Vector3 p = new Vector3(Mathf.Clamp(position.x, lo.x, hi.x), Mathf.Clamp(position.y, lo.y, hi.y), Mathf.Clamp(position.z, lo.z, hi.z));
				if ((p - position).sqrMagnitude <= radius * radius) list.Add(c);
			}
			return list.ToArray();
		}

		static bool Overlap(Bounds x, Bounds y)
		{
			Vector3 xl = x.min, xh = x.max, yl = y.min, yh = y.max;
			return xl.x < yh.x && xh.x > yl.x && xl.y < yh.y && xh.y > yl.y && xl.z < yh.z && xh.z > yl.z;
		}

		/// <summary>One fixed step: moves the Rigidbodies, then sends the enter/exit messages.</summary>
		internal static void Step()
		{
			float dt = Time.deltaTime;
			List<Collider> all = Colliders(true);

			// Movers: the colliders of each Rigidbody (its object and children) and the CharacterControllers.
			Dictionary<Collider, Rigidbody> bodyOf = new Dictionary<Collider, Rigidbody>(new RefComparer<Collider>());
			List<Collider> movers = new List<Collider>();
			foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
			{
				if (rb == null || !rb.gameObject.activeInHierarchy) continue;
				rb.Integrate(dt);
				foreach (Collider c in rb.gameObject.GetComponentsInChildren<Collider>())
				{
					if (c != null && !bodyOf.ContainsKey(c)) { bodyOf[c] = rb; movers.Add(c); }
				}
			}
			foreach (Collider c in all)
			{
				if (c is CharacterController && !bodyOf.ContainsKey(c)) movers.Add(c);
			}

			List<Collider> live = new List<Collider>();
			List<Bounds> boxes = new List<Bounds>();
			foreach (Collider c in all)
			{
				if (!Usable(c)) continue;
				live.Add(c);
				boxes.Add(c.bounds);
			}

			Dictionary<Pair, bool> current = new Dictionary<Pair, bool>(new PairComparer());
			HashSet<Collider> moverSet = new HashSet<Collider>(movers, new RefComparer<Collider>());
			foreach (Collider m in movers)
			{
				if (!Usable(m)) continue;
				Bounds mb = m.bounds;
				Rigidbody mBody;
				bodyOf.TryGetValue(m, out mBody);
				for (int i = 0; i < live.Count; i++)
				{
					Collider o = live[i];
					if (ReferenceEquals(o, m) || o.gameObject == m.gameObject) continue;
					Rigidbody oBody;
					if (mBody != null && bodyOf.TryGetValue(o, out oBody) && ReferenceEquals(oBody, mBody)) continue;
					if (!Overlap(mb, boxes[i])) continue;
					if (moverSet.Contains(o) && current.ContainsKey(new Pair(o, m))) continue;
					current[new Pair(m, o)] = m.isTrigger || o.isTrigger;
				}
			}

			List<KeyValuePair<Pair, bool>> entered = new List<KeyValuePair<Pair, bool>>();
			List<KeyValuePair<Pair, bool>> exited = new List<KeyValuePair<Pair, bool>>();
			foreach (KeyValuePair<Pair, bool> kv in current)
			{
				if (!s_Contacts.ContainsKey(kv.Key) && !s_Contacts.ContainsKey(new Pair(kv.Key.b, kv.Key.a))) entered.Add(kv);
			}
			foreach (KeyValuePair<Pair, bool> kv in s_Contacts)
			{
				if (!current.ContainsKey(kv.Key) && !current.ContainsKey(new Pair(kv.Key.b, kv.Key.a))) exited.Add(kv);
			}
			s_Contacts = current;

			// Only enter and exit messages are sent. Unity also sends OnTriggerStay and
			// OnCollisionStay on every step while a pair keeps touching.
			foreach (KeyValuePair<Pair, bool> kv in exited) SendPair(kv.Key, kv.Value, false);
			foreach (KeyValuePair<Pair, bool> kv in entered) SendPair(kv.Key, kv.Value, true);
		}

		static void SendPair(Pair p, bool trigger, bool enter)
		{
			if (trigger)
			{
				string msg = enter ? "OnTriggerEnter" : "OnTriggerExit";
				Send(p.a, msg, p.b);
				Send(p.b, msg, p.a);
			}
			else
			{
				// Collision messages go out for any non-trigger overlap with a mover, even when
				// the only mover is a kinematic Rigidbody or a CharacterController. Unity sends
				// OnCollisionEnter only when a non-kinematic Rigidbody takes part, and a
				// CharacterController reports its hits through OnControllerColliderHit instead.
				string msg = enter ? "OnCollisionEnter" : "OnCollisionExit";
				Vector3 va = VelocityOf(p.a), vb = VelocityOf(p.b);
				Send(p.a, msg, new Collision { collider = p.b, relativeVelocity = vb - va });
				Send(p.b, msg, new Collision { collider = p.a, relativeVelocity = va - vb });
			}
		}

		static Vector3 VelocityOf(Collider c)
		{
			if (c == null) return Vector3.zero;
			CharacterController cc = c as CharacterController;
			if (cc != null) return cc.velocity;
			Rigidbody rb = c.attachedRigidbody;
			return rb != null ? rb.velocity : Vector3.zero;
		}

		// The message goes to the collider's object, and to its Rigidbody's object when that is another one.
		static void Send(Collider to, string message, object arg)
		{
			if (to == null || !to.gameObject.activeInHierarchy) return;
			GameObject go = to.gameObject;
			try
			{
				go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
				Rigidbody rb = to.attachedRigidbody;
				if (rb != null && rb.gameObject != go && rb.gameObject.activeInHierarchy)
				{
					rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch (System.Exception e)
			{
				Debug.LogError(e);
			}
		}
	}
}
