/// <summary>
/// Opens the VIP reward map (a_data[0] is the Origin): the vehicle screen and the pass panel close, the
/// map gets the rewards for the player's level (SET_VIP_REWARD_PANEL_DATA) and is shown (SHOW_VIP_PANEL,
/// with whether the pass is owned and whether a level-up led here), the top bar offers back to the board, and
/// the state becomes VIP.
/// </summary>
public class VipStateCommand : AbstractCommand
{
	private VipRewardUIItemBuilder m_vipRewardUIItemBuilder;
	private GamePlayerService m_gamePlayerService;
	private GameStateMachine m_gameStateMachine;

	public VipStateCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
	{
		m_vipRewardUIItemBuilder = a_dependancyContainer.Get<VipRewardUIItemBuilder>();
		m_gamePlayerService = a_dependancyContainer.Get<GamePlayerService>();
		m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
	}

	protected override void Execute(object[] a_data)
	{
		Origin t_origin = (Origin)a_data[0];

		m_messageService.Send("HIDE_VEHICLE_PANEL");
		m_messageService.Send("HIDE_VIP_PASS_PANEL");
		m_messageService.Send("SET_VIP_REWARD_PANEL_DATA", m_vipRewardUIItemBuilder.GetVipRewardUIDataContainer(m_gamePlayerService.GetPlayerLevel()));
		m_messageService.Send("SHOW_VIP_PANEL", m_vipRewardUIItemBuilder.IsVipOwned(), t_origin == Origin.UPGRADES_SCREEN);
		m_messageService.Send("SET_TOP_CONTAINER", SettingsBackState.HOME, ComponentState.ON, ComponentState.ON);
		m_gameStateMachine.ChangeState(GameState.VIP);
	}
}
