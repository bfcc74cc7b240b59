/// <summary>
/// a_data[0] true opens the VIP pass panel (SHOW_VIP_PASS_PANEL with the rewards and the pass's shop
/// item) in place of the map and enters VIP_PASS; false only refreshes the pass's shop item
/// (REFRESH_VIP_UI_DATA_ITEM), as when store prices arrive.
/// </summary>
public class VipPassStateCommand : AbstractCommand
{
	private ShopManager m_shopManager;
	private LocalisationData m_localisationData;
	private GameConfigService m_gameConfigService;
	private VipRewardUIItemBuilder m_vipRewardUIItemBuilder;
	private GamePlayerService m_gamePlayerService;
	private GameStateMachine m_gameStateMachine;

	public VipPassStateCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
	{
		m_shopManager = a_dependancyContainer.Get<ShopManager>();
		m_localisationData = a_dependancyContainer.Get<LocalisationData>();
		m_gameConfigService = a_dependancyContainer.Get<GameConfigService>();
		m_vipRewardUIItemBuilder = a_dependancyContainer.Get<VipRewardUIItemBuilder>();
		m_gamePlayerService = a_dependancyContainer.Get<GamePlayerService>();
		m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
	}

	protected override void Execute(object[] a_data)
	{
		string t_vipPassID = m_gameConfigService.GameConfig.VipPass.m_itemID;
		ShopUIDataItem t_vipPass = m_shopManager.GetNonConsumableItems(m_localisationData).Find((ShopUIDataItem t_item) => t_item.GCGameItem.ItemID == t_vipPassID);

		if ((bool)a_data[0])
		{
			m_messageService.Send("HIDE_VIP_PANEL");
			m_messageService.Send("SHOW_VIP_PASS_PANEL", m_vipRewardUIItemBuilder.GetVipRewardUIDataContainer(m_gamePlayerService.GetPlayerLevel()), t_vipPass);
			m_gameStateMachine.ChangeState(GameState.VIP_PASS);
		}
		else
		{
			m_messageService.Send("REFRESH_VIP_UI_DATA_ITEM", t_vipPass);
		}
	}
}
