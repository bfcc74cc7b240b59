using System;

namespace IxvoVia.PopupManager
{
	/// <summary>
	/// A popup button: its text, what it does when pressed and its colour.
	/// </summary>
	public class PopUpButtonConfig
	{
		public string m_text;
		public Action m_onPressed;
		public PopUpButtonColor m_color;

		public PopUpButtonConfig(string a_text, Action a_onPressed, PopUpButtonColor a_color)
		{
			m_text = a_text;
			m_onPressed = a_onPressed;
			m_color = a_color;
		}
	}
}
