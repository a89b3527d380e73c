// Stand-in for UnityEngine.Input, KeyCode, Touch, TouchPhase (Unity 4 engine): plain values set by the host;
// a pressed key (Host.PressKey) is down for one frame. Mouse buttons are KeyCode.Mouse0 + n.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static HashSet<KeyCode> pending = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		static Touch[] fingerTouches;
		static bool fingerFrame;

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKey(KeyCode key) { return down.Contains(key); }

		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

		public static Vector3 mousePosition { get; set; }

		public static Touch[] touches { get; set; } = new Touch[0];

		public static int touchCount { get { return touches == null ? 0 : touches.Length; } }

		public static Touch GetTouch(int index) { return touches[index]; }

		internal static void Press(KeyCode key) { pending.Add(key); }

		/// <summary>A finger on the screen for the next frame: mouse button 0 down and one touch,
		/// moved by delta (phase Moved; Began when it does not move).</summary>
		internal static void PressFinger(Vector2 delta)
		{
			pending.Add(KeyCode.Mouse0);
			Touch t = new Touch();
			t.deltaPosition = delta;
			t.phase = delta == Vector2.zero ? TouchPhase.Began : TouchPhase.Moved;
			fingerTouches = new Touch[] { t };
		}

		/// <summary>Keys pressed since the last frame are down this frame.</summary>
		internal static void BeginFrame()
		{
			down = pending;
			pending = new HashSet<KeyCode>();
			if (fingerTouches != null) { touches = fingerTouches; fingerTouches = null; fingerFrame = true; }
			else if (fingerFrame) { touches = new Touch[0]; fingerFrame = false; }
		}

		internal static void Reset()
		{
			pending = new HashSet<KeyCode>();
			down = new HashSet<KeyCode>();
			mousePosition = Vector3.zero;
			touches = new Touch[0];
			fingerTouches = null;
			fingerFrame = false;
		}
	}

	public struct Touch
	{
		public Vector2 deltaPosition { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4,
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
		Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		Delete = 127,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Home = 278,
		End = 279,
		F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
		Menu = 319,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329,
	}
}
