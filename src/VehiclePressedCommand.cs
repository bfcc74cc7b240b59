/// <summary>
/// The top bar's vehicle (true) and customise (false) buttons (ON_VEHICLE_PRESSED): enters the upgrades or the
/// cosmetics screen, which sets the top bar itself.
/// </summary>
public class VehiclePressedCommand : AbstractCommand
{
	private GameStateMachine m_gameStateMachine;

	public VehiclePressedCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
	{
		m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
	}

	protected override void Execute(object[] a_data)
	{
		m_gameStateMachine.ChangeState((bool)a_data[0] ? GameState.MENU_VEHICLE_UPGRADE : GameState.MENU_VEHICLE_COSMETICS);
	}
}
