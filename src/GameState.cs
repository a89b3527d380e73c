/// <summary>
/// Numbered implicitly from Start = 0 through BossMode = 10.
/// </summary>
public enum GameState
{
	Start,
	RunReady,
	RunEnd,

	LevelMode,
	EndlessMode,
	TravelMode,
	RewardMode,
	Shop,
	Wait,
	GuideMode,
	BossMode,
}
