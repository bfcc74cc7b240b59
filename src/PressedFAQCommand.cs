/*
 * Opens the FAQ through SettingsManager.OpenFAQ, ignoring a_data and logging nothing.
 */
using UnityEngine;


public class PressedFAQCommand : AbstractCommand
{
	private SettingsManager m_settingsManager;
	public PressedFAQCommand (string a_targetMessage, DependencyContainer a_dependancyContainer) : base (a_targetMessage, a_dependancyContainer)
	{
		m_settingsManager = a_dependancyContainer.Get <SettingsManager> ();
	}

	protected override void Execute (object[] a_data)
	{
		m_settingsManager.OpenFAQ ();
	}
}
