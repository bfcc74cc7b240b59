/// <summary>
/// The top bar's settings button (ON_SETTINGS_PRESSED): enters MENU_SETTINGS and sets the top bar to
/// HOME, so that back returns to the board.
/// </summary>
public class SettingsPressedCommand : AbstractCommand
{
	private GameStateMachine m_gameStateMachine;

	public SettingsPressedCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
	{
		m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
	}

	protected override void Execute(object[] a_data)
	{
		m_gameStateMachine.ChangeState(GameState.MENU_SETTINGS);
		m_messageService.Send("SET_TOP_CONTAINER", SettingsBackState.HOME, ComponentState.ON, ComponentState.ON);
	}
}
