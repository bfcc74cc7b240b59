/// <summary>
/// Fills the shop screen on SHOP_STATE (MenuCoordinator, on MENU_SHOP): SHOW_SHOP_PANEL carries the tab to open, the
/// offer, non-consumable, gem, coin and loot box items (what the shop's buy button sends with ON_SHOP_BUY_PRESSED) and
/// the free box's timer. The top bar is set to HOME, so that back returns to the board.
/// </summary>
public class ShopStateCommand : AbstractCommand
{
	private ShopManager m_shopManager;
	private LocalisationData m_localisationData;
	private LootTableDataAsset m_lootTableData;
	private GameBalanceService m_gameBalanceService;
	private GamePlayerService m_gamePlayerService;

	public ShopStateCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
	{
		m_shopManager = a_dependancyContainer.Get<ShopManager>();
		m_localisationData = a_dependancyContainer.Get<LocalisationData>();
		m_lootTableData = a_dependancyContainer.Get<LootTableDataAsset>();
		m_gameBalanceService = a_dependancyContainer.Get<GameBalanceService>();
		m_gamePlayerService = a_dependancyContainer.Get<GamePlayerService>();
	}

	protected override void Execute(object[] a_data)
	{
		m_messageService.Send(AppMessages.SHOW_SHOP_PANEL, m_shopManager.ShopState, m_shopManager.GetOfferItems(m_localisationData),
			m_shopManager.GetNonConsumableItems(m_localisationData), m_shopManager.GetGemItems(m_localisationData),
			m_shopManager.GetCoinItems(m_localisationData), m_shopManager.GetLootItems(m_localisationData, m_lootTableData),
			m_shopManager.GetLootBoxTimer(m_gameBalanceService, m_gamePlayerService));
		m_messageService.Send("SET_TOP_CONTAINER", SettingsBackState.HOME, ComponentState.ON, ComponentState.ON);
	}
}
