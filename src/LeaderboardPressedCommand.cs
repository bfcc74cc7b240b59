/// <summary>
/// The top bar's leaderboard button (ON_LEADERBOARD_PRESSED): enters MENU_LEADERBOARD and sets the top bar to
/// HOME, so that back returns to the board.
/// </summary>
public class LeaderboardPressedCommand : AbstractCommand
{
	private GameStateMachine m_gameStateMachine;

	public LeaderboardPressedCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
	{
		m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
	}

	protected override void Execute(object[] a_data)
	{
		m_gameStateMachine.ChangeState(GameState.MENU_LEADERBOARD);
		m_messageService.Send("SET_TOP_CONTAINER", SettingsBackState.HOME, ComponentState.ON, ComponentState.ON);
	}
}
