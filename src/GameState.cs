/// <summary>
/// Every screen and phase of the game flow. The coordinators switch on it and throw on a value
/// they have no case for, so a new state needs a case in each of them.
/// </summary>
public enum GameState
{
	LOAD,
	TUTORIAL_INTRO,
	TUTORIAL_LOAD,
	TUTORIAL_READY,
	TUTORIAL_START,
	TUTORIAL_PLAY,
	TUTORIAL_COMPLETE,
	TUTORIAL_OUTRO,
	MENU_WORKORDER_SELECT,
	MENU_VEHICLE_UPGRADE,
	MENU_VEHICLE_COSMETICS,
	MENU_BOOSTER_MACHINE,
	MENU_SHOP,
	MENU_SETTINGS,
	MENU_LEADERBOARD,
	GAME_READY,
	GAME_COUNTDOWN,
	GAME_PLAY,
	GAME_PAUSE,
	GAME_FAIL,
	GAME_COMPLETE,
	MENU_SUMMARY,
	VIP,
	VIP_PASS
}
