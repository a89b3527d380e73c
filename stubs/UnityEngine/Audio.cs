// Stand-in for UnityEngine.AudioClip, AudioSource and AudioListener (Unity 4 engine): no sound;
// a source "plays" for its clip's length (1 s unless set), counted in frame time that ignores timeScale.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;

		public AudioClip() { }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public float time;

		bool m_Playing;
		bool m_Paused;
		float m_OneShotLeft;

		public bool isPlaying { get { return (m_Playing && !m_Paused) || m_OneShotLeft > 0f; } }

		public void Play()
		{
			if (clip == null) return;
			if (!m_Paused) time = 0f;
			m_Playing = true;
			m_Paused = false;
		}

		public void Stop()
		{
			m_Playing = false;
			m_Paused = false;
			m_OneShotLeft = 0f;
			time = 0f;
		}

		public void Pause()
		{
			if (m_Playing) m_Paused = true;
		}

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null && clip.length > m_OneShotLeft) m_OneShotLeft = clip.length;
		}

		void OnEnable()
		{
			if (playOnAwake && clip != null) Play();
		}

		void OnDisable()
		{
			Stop();
		}

		void Update()
		{
			// Sound runs in frame time not scaled by timeScale.
			float dt = Time.unscaledDeltaTime;
			if (m_OneShotLeft > 0f) m_OneShotLeft -= dt;
			if (!m_Playing || m_Paused) return;
			time += dt;
			float len = clip != null ? clip.length : 0f;
			if (time >= len)
			{
				if (loop && len > 0f) time %= len;
				else { m_Playing = false; time = 0f; }
			}
		}
	}

	public class AudioListener : Behaviour
	{
		static float s_Volume = 1f;

		static AudioListener()
		{
			Host.OnReset += () => { s_Volume = 1f; pause = false; };
		}

		/// <summary>Clamped to 0..1 as Unity does.</summary>
		public static float volume
		{
			get { return s_Volume; }
			set { s_Volume = Mathf.Clamp01(value); }
		}

		public static bool pause;
	}
}
