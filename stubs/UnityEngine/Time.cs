// Stand-in for UnityEngine.Time (Unity 4 engine): a fixed 0.02 s frame step; game time scales with timeScale.
using System;

namespace UnityEngine
{
	public static class Time
	{
		internal const float FrameStep = 0.02f;

		internal static double timeDouble;     // scaled game time
		internal static double unscaledDouble; // frames * FrameStep
		internal static bool inFixedStep;
		static float m_timeScale = 1f;
		static float m_fixedDeltaTime = FrameStep;

		public static float deltaTime { get { return inFixedStep ? m_fixedDeltaTime : FrameStep * m_timeScale; } }

		public static float fixedDeltaTime
		{
			get { return m_fixedDeltaTime; }
			set { m_fixedDeltaTime = Math.Max(value, 0.0001f); }
		}

		public static float smoothDeltaTime { get { return deltaTime; } }

		public static float unscaledDeltaTime { get { return FrameStep; } }

		public static float time { get { return (float)timeDouble; } }

		public static float unscaledTime { get { return (float)unscaledDouble; } }

		/// <summary>Unscaled game time since the start (frames × 0.02 s), not the wall clock.</summary>
		public static float realtimeSinceStartup { get { return (float)unscaledDouble; } }

		public static float timeScale
		{
			get { return m_timeScale; }
			set { m_timeScale = Math.Max(value, 0f); }
		}

		internal static void Reset()
		{
			timeDouble = 0;
			unscaledDouble = 0;
			inFixedStep = false;
			m_timeScale = 1f;
			m_fixedDeltaTime = FrameStep;
		}

		internal static void Advance()
		{
			timeDouble += FrameStep * m_timeScale;
			unscaledDouble += FrameStep;
		}
	}
}
