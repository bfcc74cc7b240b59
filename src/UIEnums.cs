/// <summary>
/// Back-button mode of the top bar carried by SET_TOP_CONTAINER; back is off under SETTINGS.
/// </summary>
public enum SettingsBackState
{
	HOME,
	SETTINGS
}

/// <summary>
/// On/off state of a top-bar widget (leaderboard, vehicle/customise).
/// </summary>
public enum ComponentState
{
	ON
}

/// <summary>
/// Leaderboard tab (SHOW_LEADERBOARD payload).
/// </summary>
public enum LeaderboardTabs
{
	WEEKLY
}
