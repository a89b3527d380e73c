namespace WhiteCat
{
	public enum WrapMode
	{
		Once,			// play once
		Loop,			// play from begin when reach end
		PingPong,		// play backward when reach end
		/// <summary>
		/// Unlike Once, the final value is held after the end is reached.
		/// </summary>
		ClampForever,	// play frist forward and then go to last value and stop.
		Stop,			// play once and stop at the end (PathMoveControl tears down after one duration).
	}
}
