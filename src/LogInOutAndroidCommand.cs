/*
 * Forwards to SettingsManager.GoogleLogInOut with no arguments, ignoring a_data, so this command
 * passes no login or logout choice of its own.
 */
using UnityEngine;



public class LogInOutAndroidCommand : AbstractCommand
{
	private SettingsManager m_settingsManager;
	public LogInOutAndroidCommand (string a_targetMessage, DependencyContainer a_dependancyContainer)
		: base(a_targetMessage, a_dependancyContainer)
	{
		m_settingsManager = a_dependancyContainer.Get <SettingsManager> ();
	}

	protected override void Execute (object[] a_data)
	{
		m_settingsManager.GoogleLogInOut ();
	}
}
