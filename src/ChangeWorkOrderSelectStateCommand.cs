/// <summary>
/// Back to the order board (ON_CHANGE_WORKORDER_SELECT_STATE, sent by the back button, the VIP pass's skip and the
/// game-over panels' No), closing the VIP map and the game-over panel.
/// </summary>
public class ChangeWorkOrderSelectStateCommand : AbstractCommand
{
	private GameStateMachine m_gameStateMachine;

	public ChangeWorkOrderSelectStateCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
	{
		m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
	}

	protected override void Execute(object[] a_data)
	{
		m_messageService.Send("HIDE_VIP_PANEL");
		m_messageService.Send("HIDE_GAME_OVER_PANEL");
		m_gameStateMachine.ChangeState(GameState.MENU_WORKORDER_SELECT);
	}
}
