/// <summary>
/// GameFlow state ids by the names GameFlow registers its states with. The ids are those of the
/// GameState enum; ids are long because the FSM keys states by long.
/// </summary>
public static class StateType
{
	public const long Start = (long)GameState.Start;
	public const long RunReady = (long)GameState.RunReady;
	public const long RunEnd = (long)GameState.RunEnd;
	public const long LevelMode = (long)GameState.LevelMode;
	public const long EndlessMode = (long)GameState.EndlessMode;
	public const long TravelMode = (long)GameState.TravelMode;
	public const long RewardMode = (long)GameState.RewardMode;
	public const long Wait = (long)GameState.Wait;
	public const long GuideMode = (long)GameState.GuideMode;
	public const long BossMode = (long)GameState.BossMode;
}
