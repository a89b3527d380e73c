// Stand-in for EasyTouch 3 (Hedgehog Team): static gesture events, raised by the start's and the tests' swipe/tap commands instead of a touch screen.
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
	public enum SwipeType
	{
		None,
		Left,
		Right,
		Up,
		Down,
		Other,
	}

	public delegate void TouchDownHandler(Gesture gesture);
	public delegate void SwipeEndHandler(Gesture gesture);

	public static event TouchDownHandler On_TouchDown;
	public static event SwipeEndHandler On_SwipeEnd;

	static bool enable = true;
	static Camera touchCamera;

	/// <summary>
	/// Length in pixels of a raised swipe.
	/// </summary>
	const float SwipeLength = 100f;

	static EasyTouch()
	{
		Host.OnReset += ResetAll;
	}

	/// <summary>
	/// Drops every subscriber and goes back to enabled with no camera.
	/// </summary>
	public static void ResetAll()
	{
		On_TouchDown = null;
		On_SwipeEnd = null;
		enable = true;
		touchCamera = null;
	}

	public static void SetEnabled(bool enable)
	{
		EasyTouch.enable = enable;
	}

	public static void SetCamera(Camera cam)
	{
		touchCamera = cam;
	}

	static Vector2 ScreenCenter()
	{
		return new Vector2(Screen.width / 2f, Screen.height / 2f);
	}

	/// <summary>
	/// A finger held at the screen centre, moved by (dx, dy) pixels this frame: raises On_TouchDown.
	/// </summary>
	public static void RaiseTouchDown(float dx = 0f, float dy = 0f)
	{
		if (!enable || On_TouchDown == null)
			return;
		Gesture g = new Gesture();
		g.position = ScreenCenter();
		g.deltaPosition = new Vector2(dx, dy);
		On_TouchDown(g);
	}

	/// <summary>
	/// A short touch at the screen centre: On_TouchDown.
	/// </summary>
	public static void RaiseTap()
	{
		RaiseTouchDown();
	}

	/// <summary>
	/// A swipe of SwipeLength pixels from the screen centre: On_TouchDown at the start (moving in
	/// the swipe's direction), then On_SwipeEnd at the end point.
	/// </summary>
	public static void RaiseSwipe(SwipeType dir)
	{
		if (!enable)
			return;
		Vector2 d = Vector2.zero;
		if (dir == SwipeType.Left) d = new Vector2(-SwipeLength, 0f);
		else if (dir == SwipeType.Right) d = new Vector2(SwipeLength, 0f);
		else if (dir == SwipeType.Up) d = new Vector2(0f, SwipeLength);
		else if (dir == SwipeType.Down) d = new Vector2(0f, -SwipeLength);
		RaiseTouchDown(d.x, d.y);

		Gesture g = new Gesture();
		g.position = ScreenCenter() + d;
		g.deltaPosition = d;
		g.swipe = dir;
		if (enable && On_SwipeEnd != null)
			On_SwipeEnd(g);
	}
}
