/// <summary>
/// Forwards to SettingsManager.OpenMoreGames, ignoring a_data and logging nothing.
/// </summary>
public class OpenMoreGamesCommand : AbstractCommand
{
	private SettingsManager m_settingsManager;
	public OpenMoreGamesCommand (string a_targetMessage, DependencyContainer a_dependancyContainer) : base (a_targetMessage, a_dependancyContainer)
	{
		m_settingsManager = a_dependancyContainer.Get<SettingsManager> ();
	}

	protected override void Execute (object[] a_data)
	{
		m_settingsManager.OpenMoreGames ();
	}
}
