using AssetBundleManagement;

/// <summary>
/// Fills the upgrades panel with the next level-up (SET_UPGRADE_SCREEN_UPGRADES_PANEL). a_data[0] says
/// whether the panel's items are reset at once (on entering the screen) rather than animated (after a
/// purchase).
/// </summary>
public class UpdateUpgradeItemsCommand : AbstractCommand
{
	private UpgradeManager m_upgradeManager;
	private UpgradeUIItemBuilder m_upgradeUIItemBuilder;
	private LocalisationData m_localisationData;
	private AssetVendor m_assetVendor;
	private SpriteRepositoryController m_spriteRepositoryController;

	public UpdateUpgradeItemsCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
	{
		m_upgradeManager = a_dependancyContainer.Get<UpgradeManager>();
		m_upgradeUIItemBuilder = a_dependancyContainer.Get<UpgradeUIItemBuilder>();
		m_localisationData = a_dependancyContainer.Get<LocalisationData>();
		m_assetVendor = a_dependancyContainer.Get<AssetVendor>();
		m_spriteRepositoryController = a_dependancyContainer.Get<SpriteRepositoryController>();
	}

	protected override void Execute(object[] a_data)
	{
		UpgradeUIDataItem t_item = m_upgradeManager.GetUpgradeItems(m_upgradeUIItemBuilder, m_localisationData, m_assetVendor, m_spriteRepositoryController);
		m_messageService.Send("SET_UPGRADE_SCREEN_UPGRADES_PANEL", t_item, (bool)a_data[0]);
	}
}
