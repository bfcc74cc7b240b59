namespace IxvoVia.PopupManager
{
	/// <summary>
	/// The order of open popups: a higher priority goes in front.
	/// </summary>
	public enum PopUpPriority
	{
		MEDIUM,
		HIGH
	}
}
