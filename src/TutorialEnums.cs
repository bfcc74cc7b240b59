/// <summary>
/// Onboarding steps; each one is done once its non-consumable item is owned (TutorialManager).
/// </summary>
public enum TutorialStep
{
	STORY_RUN,
	ORDER_BOARD_TIP_POPUP,
	ORDER_DELIVERY_TIP,
	ORDER_SPECIAL_DELIVERY,
	ORDER_SPECIAL_CLEARED,
	LEVEL_UP,
	SECOND_SPECIAL_DELIVERY,
	BOOSTER_MACHINE,
	BOOSTER_PURCHASE
}

/// <summary>
/// In-game tutorial tip to show (SHOW_TUTORIAL_TIP payload); NONE hides it.
/// </summary>
public enum TutorialTip
{
	NONE,
	ORDER_DELIVERY,
	ORDER_SPECIAL,
	UPGRADE_LEVEL,
	BOOSTER_PURCHASE
}

/// <summary>
/// Intro or outro tutorial animation panel.
/// </summary>
public enum TutorialAnimationType
{
	INTRO,
	OUTRO
}
