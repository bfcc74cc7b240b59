/*
 * Logs an email support event with the Origin from a_data[0], then opens email support through
 * SettingsManager, so a missing or wrong-typed origin throws before anything opens.
 */
using UnityEngine;

public class OpenEmailSupportCommand : AbstractCommand
{
	private SettingsManager m_settingsManager;
	public OpenEmailSupportCommand (string a_targetMessage, DependencyContainer a_dependancyContainer) : base (a_targetMessage, a_dependancyContainer)
	{
		m_settingsManager = a_dependancyContainer.Get <SettingsManager> ();
	}

	protected override void Execute (object[] a_data)
	{
        Origin origin = (Origin)a_data[0];
        AnalyticsHelper.Instance.LogEmailSupport(origin);
        m_settingsManager.OpenEmailSupport ();
	}
}
