/// <summary>
/// A top bar button whose screen has its own state (ON_SETTINGS_PRESSED: MENU_SETTINGS, ON_LEADERBOARD_PRESSED:
/// MENU_LEADERBOARD): enters it and sets the top bar to HOME, so that back returns to the board.
/// </summary>
public class MenuScreenPressedCommand : AbstractCommand
{
	private GameStateMachine m_gameStateMachine;
	private GameState m_gameState;

	public MenuScreenPressedCommand(string a_targetMessage, DependencyContainer a_dependancyContainer, GameState a_gameState) : base(a_targetMessage, a_dependancyContainer)
	{
		m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
		m_gameState = a_gameState;
	}

	protected override void Execute(object[] a_data)
	{
		m_gameStateMachine.ChangeState(m_gameState);
		m_messageService.Send("SET_TOP_CONTAINER", SettingsBackState.HOME, ComponentState.ON, ComponentState.ON);
	}
}
