/*
 * Buys a player level-up. It logs the upgrade, sets the player level to the item's unlock level,
 * spends the gold and token costs and resets the order board timers. On a level-up before the
 * LEVEL_UP tutorial step is complete, it also clears the pre-level-two tutorials and grants two
 * boosters. It then refreshes the wallet and the screen the purchase came from, plays the level-up
 * sound and tries to sync data with Argo. a_data must hold an UpgradeUIDataItem at index 0 and an
 * Origin at index 1.
 */
using PriraRen.Skeleton.Unity.MessageService;
using PriraRen.Skeleton.Unity.Dependency;
using AssetBundleManagement;
using PriraRen.Skeleton.Dependency;
using PriraRen.Skeleton.Argo;

public class UpgradePurchaseCommand : AbstractCommand
{
    //dependencys
    private UpgradeManager m_upgradeManager;
    private LocalisationData m_localisationData;
    private UpgradeUIItemBuilder m_upgradeUIItemBuilder;
    private LevelupRewardData m_levelupRewardData;
    private GamePlayerService m_gamePlayerService;
    private GameConfigService m_gameConfigService;
    private AssetVendor m_assetVendor;
    private OrderBoardManager m_orderBoardManager;
    private TutorialManager m_tutorialManager;
    private TransactionManager m_transactionManager;

    public UpgradePurchaseCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_gameConfigService = a_dependancyContainer.Get<GameConfigService>();
        m_upgradeManager = a_dependancyContainer.Get<UpgradeManager>();
        m_gamePlayerService = a_dependancyContainer.Get<GamePlayerService>();
        m_levelupRewardData = m_dependancyContainer.Get<LevelupRewardData>();
        m_upgradeUIItemBuilder = m_dependancyContainer.Get<UpgradeUIItemBuilder>();
        m_localisationData = m_dependancyContainer.Get<LocalisationData>();
        m_assetVendor = m_dependancyContainer.Get<AssetVendor>();
        m_orderBoardManager = a_dependancyContainer.Get<OrderBoardManager>();
        m_tutorialManager = a_dependancyContainer.Get<TutorialManager>();
        m_transactionManager = a_dependancyContainer.Get<TransactionManager>();
    }

    protected override void Execute(object[] a_data)
    {
        UpgradeUIDataItem upgradeItem = (UpgradeUIDataItem)a_data[0];
        Origin origin = (Origin)a_data[1];

        AnalyticsHelper.Instance.LogLevelUp(upgradeItem);

        m_gamePlayerService.SetPlayerLevel(upgradeItem.UnlockLevel);
        PurchaseLevelUpgrade(upgradeItem);

        m_orderBoardManager.ResetActiveTimers();

        // Hack: always do buy boosters after level 1 complete.
        // This ensures that tutorial is complete before giving boosters.
        if (m_tutorialManager.IsComplete(TutorialStep.LEVEL_UP) == false)
        {
            // Nothing in this block marks the LEVEL_UP step complete; it only clears tutorials and
            // grants the boosters.
            m_tutorialManager.ClearPreLevelTwoTutorials();
            GiveFreeBoostersOnFirstLevelUp();
        }

        m_messageService.Send("UPDATE_WALLET");

        // Origins other than UPGRADES_SCREEN and RUN_COMPLETION skip both screen refreshes and get
        // only the wallet update.
        if (origin == Origin.UPGRADES_SCREEN)
        {
            m_messageService.Send("UPDATE_UPGRADE_ITEMS_FOR_UPGRADE_PANEL", false, false);
        }
        else if (origin == Origin.RUN_COMPLETION)
        {
            m_messageService.Send("UPDATE_UPGRADE_ITEMS_FOR_DELIVERY_SUCCES_", false, false);

            int coinBalance = m_gameConfigService.GameItemConfig.GetNumConsumableOwned<GoldConsumable>();
            // PlayerLevel was already set to the new level above, so this reads the cost of the
            // level after it. For example, after buying level 4 the reward data for level 5
            // supplies CoinCost.
            int levelCost = m_levelupRewardData.GetLevelReward(m_gamePlayerService.Data.PlayerLevel + 1).CoinCost;

            m_messageService.Send("UPDATE_GOLD_BAR_AFTER_UPGRADE", coinBalance, levelCost);
        }

        m_upgradeManager.PlayLevelUpSound();

        // The sync runs last, after the level, currency and tutorial changes above have been made.
        ArgoManager.TrySyncDataWithArgo();
    }

    /// <summary>
    /// Every spend is tagged with Origin.LEVEL_UP, and each of the four token types is charged the
    /// same TokenCostPerType. Only the final call passes true for the last flag, so it is set once
    /// per purchase, after the other four spends.
    /// </summary>
    private void PurchaseLevelUpgrade(UpgradeUIDataItem a_upgradeItem)
    {
        m_transactionManager.SpendAmountOfItem<GoldConsumable>(a_upgradeItem.GoldCost, Origin.LEVEL_UP, false);
        m_transactionManager.SpendAmountOfItem<TokenEngineConsumable>(a_upgradeItem.TokenCostPerType, Origin.LEVEL_UP, false);
        m_transactionManager.SpendAmountOfItem<TokenHandlingConsumable>(a_upgradeItem.TokenCostPerType, Origin.LEVEL_UP, false);
        m_transactionManager.SpendAmountOfItem<TokenSuspensionConsumable>(a_upgradeItem.TokenCostPerType, Origin.LEVEL_UP, false);
        m_transactionManager.SpendAmountOfItem<TokenGripConsumable>(a_upgradeItem.TokenCostPerType, Origin.LEVEL_UP, true);

        m_messageService.Send("SFX_PLAY_PURCHASE");
    }

    /// <summary>
    /// Adds one each of the consumables configured as MonsterMiniConsumable and
    /// StackFreezeConsumable through PurchaseItem, with error and success messages suppressed.
    /// </summary>
    private void GiveFreeBoostersOnFirstLevelUp()
    {
        var monsterMiniId = m_gameConfigService.GameConfig.MonsterMiniConsumable.m_itemID;
        var freezePowerTmeId = m_gameConfigService.GameConfig.StackFreezeConsumable.m_itemID;
				m_gameConfigService.GameItemConfig.PurchaseItem(m_gameConfigService.GameItemConfig.GetItemData(monsterMiniId),
                                                        null,
                                                        amount: 1,
                                                        suppressError: true,
                                                        suppressSuccessMessage: true);
				m_gameConfigService.GameItemConfig.PurchaseItem(m_gameConfigService.GameItemConfig.GetItemData(freezePowerTmeId),
                                                        null,
                                                        amount: 1,
                                                        suppressError: true,
                                                        suppressSuccessMessage: true);
    }
}
