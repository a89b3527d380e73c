// Stand-in for UnityEngine.Animation, AnimationState, AnimationClip and Animator (Unity 4 engine):
// named states that only keep time; nothing is posed. A view lists the clips in `clips` (and their
// lengths in seconds in `lengths`, default 1 s).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode = WrapMode.Default;

		public AnimationClip() { }
	}

	public class TrackedReference
	{
	}

	public class AnimationState : TrackedReference
	{
		internal Animation owner;

		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public float time;
		public float weight;
		public bool enabled;
		public int layer;
		public WrapMode wrapMode = WrapMode.Default;

		public float length { get { return clip != null ? clip.length : 1f; } }

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}

		internal WrapMode EffectiveWrap
		{
			get
			{
				if (wrapMode != WrapMode.Default) return wrapMode;
				if (clip != null && clip.wrapMode != WrapMode.Default) return clip.wrapMode;
				return owner != null && owner.wrapMode != WrapMode.Default ? owner.wrapMode : WrapMode.Once;
			}
		}

		internal AnimationState CopyFor(Animation newOwner)
		{
			AnimationState s = (AnimationState)MemberwiseClone();
			s.owner = newOwner;
			return s;
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		// Set by the view: clip names, their lengths in seconds (1 s when missing).
		public string[] clips;
		public float[] lengths;
		public WrapMode wrapMode = WrapMode.Default;
		public bool playAutomatically = true;

		// The states live in a holder that remembers its Animation, so a copied component
		// (Instantiate) makes its own states instead of sharing the original's.
		class StateSet
		{
			public Animation owner;
			public List<AnimationState> list = new List<AnimationState>();
		}

		StateSet m_Set;
		string m_DefaultName;

		List<AnimationState> States
		{
			get
			{
				if (m_Set == null || m_Set.owner != this)
				{
					StateSet fresh = new StateSet { owner = this };
					if (m_Set != null)
					{
						foreach (AnimationState s in m_Set.list) fresh.list.Add(s.CopyFor(this));
					}
					else if (clips != null)
					{
						for (int i = 0; i < clips.Length; i++)
						{
							if (string.IsNullOrEmpty(clips[i])) continue;
							AnimationClip c = new AnimationClip();
							c.name = clips[i];
							if (lengths != null && i < lengths.Length) c.length = lengths[i];
							fresh.list.Add(new AnimationState { owner = this, name = clips[i], clip = c });
						}
					}
					m_Set = fresh;
				}
				return m_Set.list;
			}
		}

		AnimationState Find(string name)
		{
			foreach (AnimationState s in States)
			{
				if (s.name == name) return s;
			}
			return null;
		}

		public AnimationState this[string name] { get { return Find(name); } }

		public AnimationClip clip
		{
			get
			{
				string n = m_DefaultName;
				if (n == null && States.Count > 0) n = States[0].name;
				AnimationState s = n != null ? Find(n) : null;
				return s != null ? s.clip : null;
			}
			set { m_DefaultName = value != null ? value.name : null; }
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in States)
				{
					if (s.enabled) return true;
				}
				return false;
			}
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState s = Find(name);
			return s != null ? s.clip : null;
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = Find(name);
			return s != null && s.enabled;
		}

		public bool Play()
		{
			AnimationClip c = clip;
			return c != null && Play(m_DefaultName ?? States[0].name);
		}

		/// <summary>Stops the other states of its layer; a state already playing keeps its time.</summary>
		public bool Play(string animation)
		{
			AnimationState s = Find(animation);
			if (s == null) return false;
			foreach (AnimationState o in States)
			{
				if (o != s && o.layer == s.layer && o.enabled) { o.enabled = false; o.time = 0f; o.weight = 0f; }
			}
			s.enabled = true;
			s.weight = 1f;
			return true;
		}

		/// <summary>
		/// CrossFade here switches at once through Play, with no blend. Unity's CrossFade fades the
		/// new state in and the others out over a fade length, which is 0.3 seconds when none is
		/// given.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }

		/// <summary>
		/// The fadeLength argument is ignored here. Unity blends the state weights over that many
		/// seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		public void Stop()
		{
			foreach (AnimationState s in States) { s.enabled = false; s.time = 0f; s.weight = 0f; }
		}

		public void Stop(string name)
		{
			AnimationState s = Find(name);
			if (s != null) { s.enabled = false; s.time = 0f; s.weight = 0f; }
		}

		/// <summary>
		/// This stub's Sample has an empty body, so no pose is applied. In Unity, Sample applies
		/// the current state of every enabled animation state to the object immediately.
		/// </summary>
		public void Sample()
		{
		}

		public IEnumerator GetEnumerator()
		{
			return new List<AnimationState>(States).GetEnumerator();
		}

		void Start()
		{
			if (playAutomatically && !isPlaying) Play();
		}

		void Update()
		{
			float dt = Time.deltaTime;
			foreach (AnimationState s in States)
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				float len = s.length;
				switch (s.EffectiveWrap)
				{
					case WrapMode.Loop:
					case WrapMode.PingPong:
						break;
					case WrapMode.ClampForever:
						if (s.time > len) s.time = len;
						break;
					default:
						if ((s.speed >= 0f && s.time >= len) || (s.speed < 0f && s.time <= 0f))
						{
							s.enabled = false;
							s.time = 0f;
							s.weight = 0f;
						}
						break;
				}
			}
		}
	}

	public class Animator : Behaviour
	{
	}
}
