/// <summary>
/// Where an action or purchase was started from; passed on to the commands and to analytics.
/// </summary>
public enum Origin
{
	NONE,
	SHOP,
	VIP,
	VIP_PASS,
	SPECIAL_EVENT_REWARD,
	COSMETICS_SCREEN,
	UPGRADES_SCREEN,
	RUN_COMPLETION,
	LEVEL_UP,
	LAUNCH_BOOSTER,
	PURCHASE_BOOSTER,
	SOCIAL_BUTTON,
	HUD_COINS,
	HUD_GEMS,
	HUD_SHOP,
	TUTORIAL
}
