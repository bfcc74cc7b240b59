/*
 * Holds a popup's dressing, closing options, priority and two button configs as public fields,
 * while the title and body texts can be read by anyone but changed only through their setters.
 */
namespace IxvoVia.PopupManager
{
	/// <summary>
	/// What a popup shows and how it behaves.
	/// </summary>
	public class PopUpConfig
	{
		public PopupDressingType m_dressingType;
		public PopUpClosingOption m_closingOptions;
		public PopUpPriority m_priority;
		public PopUpButtonConfig m_firstButton;
		public PopUpButtonConfig m_secondButton;

		private string m_titleText;
		private string m_bodyText;

		public string TitleText { get { return m_titleText; } }
		public string BodyText { get { return m_bodyText; } }

		public void SetTitleText(string a_text)
		{
			m_titleText = a_text;
		}

		public void SetBodyText(string a_text)
		{
			m_bodyText = a_text;
		}
	}
}
