namespace IxvoVia.PopupManager
{
	/// <summary>
	/// How a popup can be closed.
	/// </summary>
	public enum PopUpClosingOption
	{
		TAP_DECISION_BUTTONS
	}
}
