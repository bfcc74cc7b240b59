/*
 * Opens the privacy policy through SettingsManager; a_data is ignored, so unlike the support or
 * newsletter commands no origin is logged here.
 */
using UnityEngine;


public class OpenPrivacyPolicyCommand : AbstractCommand
{
	private SettingsManager m_settingsManager;
	public OpenPrivacyPolicyCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
	{
		m_settingsManager = a_dependancyContainer.Get <SettingsManager> ();
	}

	protected override void Execute (object[] a_data)
	{
		m_settingsManager.OpenPrivacyPolicy ();
	}
}
