/*
 * Refreshes the cosmetics screen. It unlocks bonus items and builds panel data for the selected
 * cosmetic type from the player's level and tap-to-unlock data. It reads the spin cost from
 * config, then sends the panel and car-cosmetic updates. The vehicle panel is shown only when
 * isTap is true, and the top container is set in every case.
 */
using PriraRen.Skeleton.Unity.MessageService;
using PriraRen.Skeleton.Unity.Dependency;
using PriraRen.Skeleton.Dependency;
using System.Collections.Generic;

public class CosmeticsStateCommand : AbstractCommand
{
    private CosmeticsManager m_cosmeticsManager;
    private List<CosmeticsGroupUIDataItem> m_cosmeticDataItems;
    private LocalisationData m_localisationData;
    private CosmeticsUILibrary m_cosmeticUILibrary;
    private GamePlayerService m_gamePlayerService;
    private LevelupRewardData m_levelupRewardData;
    private GameConfigService m_gameConfigService;

    public CosmeticsStateCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_cosmeticsManager = m_dependancyContainer.Get<CosmeticsManager>();
        m_localisationData = m_dependancyContainer.Get<LocalisationData>();
        m_cosmeticUILibrary = m_dependancyContainer.Get<CosmeticsUILibrary>();
        m_gamePlayerService = m_dependancyContainer.Get<GamePlayerService>();
        m_levelupRewardData = m_dependancyContainer.Get<LevelupRewardData>();
        m_gameConfigService = m_dependancyContainer.Get<GameConfigService>();
    }

    protected override void Execute(object[] a_data)
    {
        // a_data must hold a bool at index 0 and an UpgradeCosmeticsScreen at index 1. Both casts
        // run even when isTap is false, so index 1 must still hold that type or null.
        bool isTap = (bool)a_data[0];
        UpgradeCosmeticsScreen modelsScreen = (UpgradeCosmeticsScreen)a_data[1];

        // Bonus items are unlocked before the panel data is built, so the data includes them.
        m_cosmeticsManager.UnlockBonusItems();

        m_cosmeticDataItems = m_cosmeticsManager.GetCosmeticPanelDataItems(
            m_cosmeticsManager.SelectedCosmeticType, 
            m_localisationData,
            m_cosmeticUILibrary,
            m_levelupRewardData, 
            m_gamePlayerService.Data.PlayerLevel,
            m_gamePlayerService.Data.TapToUnlockData);

        string itemID = m_gameConfigService.GameConfig.LootTypeItems.DecoratorsToolbox.m_itemID;
        GCConsumableGameItem consumableItem = (GCConsumableGameItem)m_gameConfigService.GameItemConfig.GetItemData(itemID);
        // The spin cost is the first soft-currency cost of the item configured as the decorators
        // toolbox. The cast throws if that item is not a GCConsumableGameItem, and the index
        // throws if its cost list is empty.
        int spinCost = consumableItem.SoftCurrencyCost[0];

        // The same side value goes to both UPDATE_COSMETIC_PANEL and SET_COSMETICS, so the panel
        // and the car show the same end.
        SideOfCar sideofCarVisible = m_cosmeticsManager.GetWhetherToShowFrontEndOfCar();
        m_messageService.Send("UPDATE_COSMETIC_PANEL", m_cosmeticDataItems, m_cosmeticsManager.SelectedCosmeticType, m_localisationData, spinCost, sideofCarVisible);
        m_messageService.Send("SET_COSMETICS", m_cosmeticsManager.GetCosmeticConfig(), sideofCarVisible);
        
        if (isTap)
        {
            m_messageService.Send("SHOW_VEHICLE_PANEL", modelsScreen);
        }

        m_messageService.Send("SET_TOP_CONTAINER", SettingsBackState.HOME, ComponentState.ON, ComponentState.ON);
    }
}
