/*
 * Colours a popup button may take; GREEN is the only one defined.
 */
namespace IxvoVia.PopupManager
{
	public enum PopUpButtonColor
	{
		GREEN
	}
}
