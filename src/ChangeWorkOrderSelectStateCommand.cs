/// <summary>
/// Back to the order board (ON_CHANGE_WORKORDER_SELECT_STATE, sent by the back button and the VIP pass's skip), closing
/// the VIP map.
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
		m_gameStateMachine.ChangeState(GameState.MENU_WORKORDER_SELECT);
	}
}
