/// <summary>
/// The game-over panel's retry (a_data[0]: whether the player's level has the booster machine): the same work order
/// starts again as PlayRunCommand starts one, at the booster machine or straight to LOAD.
/// </summary>
public class RetryRunCommand : AbstractCommand
{
	private GameStateMachine m_gameStateMachine;

	public RetryRunCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
	{
		m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
	}

	protected override void Execute(object[] a_data)
	{
		m_gameStateMachine.ChangeState((bool)a_data[0] ? GameState.MENU_BOOSTER_MACHINE : GameState.LOAD);
	}
}
