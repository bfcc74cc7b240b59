namespace IxvoVia.PopupManager
{
	/// <summary>
	/// The look of a popup.
	/// </summary>
	public enum PopupDressingType
	{
		GENERIC_LARGE_POPUP,
		GENERIC_LARGE_OVERLAY,
		TUTORIAL_STORY_RUN_POPUP,
		TUTORIAL_ORDER_BOARD_TIP,
		TUTORIAL_BOOSTERS
	}
}
