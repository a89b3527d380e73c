// Stand-in for EasyTouch 3's Gesture (Hedgehog Team): the plain values handed to the gesture events.
using UnityEngine;

public class Gesture
{
	public Vector2 position;
	public Vector2 deltaPosition;
	public EasyTouch.SwipeType swipe;
}
