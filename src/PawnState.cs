/// <summary>
/// Player state ids by the names the scene-item scripts use; the ids are those of PlayerState.
/// </summary>
public static class PawnState
{
	public const long Default = (long)PlayerState.eRun;
	public const long SlidingDown = (long)PlayerState.eSlideRoad;
	public const long TravelTimeState = (long)PlayerState.eTimetravel;
	/// <summary>
	/// No turbo state is registered (the start sprint is a component, StartSprintControl), and eMaX
	/// names no state, so a check against this never matches.
	/// </summary>
	public const long TurboState = (long)PlayerState.eMaX;
}
