/// <summary>
/// A cosmetic pressed on the cosmetics screen (a_data[0], its GCGameItemBase): an owned one is equipped
/// and saved, and the screen is refreshed (MENU_COSMETICS_STATE sends UPDATE_COSMETIC_PANEL and
/// SET_COSMETICS); a locked one is only previewed on the car (SET_PREVIEW_COSMETICS).
/// </summary>
public class EquipCosmeticCommand : AbstractCommand
{
	private CosmeticsManager m_cosmeticsManager;
	private GameConfigService m_gameConfigService;

	public EquipCosmeticCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
	{
		m_cosmeticsManager = a_dependancyContainer.Get<CosmeticsManager>();
		m_gameConfigService = a_dependancyContainer.Get<GameConfigService>();
	}

	protected override void Execute(object[] a_data)
	{
		GCGameItemBase t_item = (GCGameItemBase)a_data[0];
		if (m_gameConfigService.GameItemConfig.IsItemOwned(t_item.ItemID))
		{
			m_cosmeticsManager.Equip(t_item);
			m_messageService.Send("MENU_COSMETICS_STATE", false, UpgradeCosmeticsScreen.COSMETICS);
		}
		else
		{
			m_messageService.Send("SET_PREVIEW_COSMETICS", m_cosmeticsManager.GetCosmeticConfig(t_item), m_cosmeticsManager.GetWhetherToShowFrontEndOfCar());
		}
	}
}
