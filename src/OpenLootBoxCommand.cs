/*
 * Opens a loot box of the type in a_data[0] for the Origin in a_data[1]. Boxes from the shop, VIP
 * or a special event reward open at once; a decorators toolbox whose contents are all owned runs
 * OnAllCosmeticsOwned instead; any other box is bought as one consumable and opens only if the
 * purchase callback reports success. Opening rolls the loot, bundles and purchases it, builds UI
 * data and shows the loot panel.
 */
using System.Collections.Generic;

public class OpenLootBoxCommand : AbstractCommand
{
	private LootBoxManager m_lootBoxManager;
	private LootTableDataAsset m_lootTableData;
	private LootUIItemBuilder m_lootUIItemBuilder;
	private LocalisationData m_localisationData;
	private GamePlayerService m_gamePlayerService;
	private GameConfigService m_gameConfigService;
	private LevelupRewardData m_levelupRewardData;
	private SpriteRepositoryController m_spriteRepositoryController;
	private TutorialManager m_tutorialManager;
	private OrderBoardManager m_orderBoardManager;

	/// <summary>
	/// Stored in fields because PurchaseResultHandler receives only a success flag and must still
	/// know which box and origin to open.
	/// </summary>
	private LootBoxType m_lootBoxType;
	private Origin m_origin;

	public OpenLootBoxCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
		: base(a_targetMessage, a_dependancyContainer)
	{
		m_lootBoxManager = a_dependancyContainer.Get<LootBoxManager>();
		m_lootTableData = a_dependancyContainer.Get<LootTableDataAsset>();
		m_lootUIItemBuilder = a_dependancyContainer.Get<LootUIItemBuilder>();
		m_localisationData = a_dependancyContainer.Get<LocalisationData>();
		m_gamePlayerService = a_dependancyContainer.Get<GamePlayerService>();

		m_gameConfigService = a_dependancyContainer.Get<GameConfigService>();
		m_levelupRewardData = m_dependancyContainer.Get<LevelupRewardData>();
        m_spriteRepositoryController = m_dependancyContainer.Get<SpriteRepositoryController>();
		m_tutorialManager = a_dependancyContainer.Get<TutorialManager>();
		m_orderBoardManager = a_dependancyContainer.Get<OrderBoardManager>();
	}

	protected override void Execute(object[] a_data)
	{
		m_lootBoxType = (LootBoxType)a_data[0];
		m_origin = (Origin)a_data[1];

		if(m_lootBoxType == LootBoxType.MECHANICS_TOOLBOX)
		{
			m_messageService.Send ("HIDE_TUTORIAL_TIP");
		}

		if(m_origin == Origin.SHOP || m_origin == Origin.VIP || m_origin == Origin.SPECIAL_EVENT_REWARD)
		{
			// Already purchased
			GetLootItemsOpenPanel ();
		}
		else if (m_lootBoxType == LootBoxType.DECORATORS_TOOLBOX &&
			m_lootBoxManager.IsEverythingOwned(LootBoxType.DECORATORS_TOOLBOX, m_lootTableData))
		{
			//we also don't want to purchase the lootbox, just go straight to the unlock page
			if(m_gameConfigService.GameItemConfig.OnAllCosmeticsOwned != null)
			{
				m_gameConfigService.GameItemConfig.OnAllCosmeticsOwned.Invoke ();
			}
			// Returns without opening the panel or logging, whether or not OnAllCosmeticsOwned has
			// a listener.
			return;
		}
		else
		{
			PurchaseLootBox(m_lootBoxType);
		}
	}

	private void PurchaseLootBox(LootBoxType a_lootBoxType)
	{
		GCGameItemReference lootBoxRef = m_lootBoxManager.GetGCGameItemRefByType (a_lootBoxType);
		GCConsumableGameItem lootBoxItem = (GCConsumableGameItem)m_gameConfigService.GameItemConfig.GetItemData (lootBoxRef.m_itemID);
		m_gameConfigService.GameItemConfig.PurchaseConsumableItem (lootBoxItem, PurchaseResultHandler, 1, true);
	}

	private void PurchaseResultHandler(bool success)
	{
		if(success)
		{
			GetLootItemsOpenPanel ();
		}
	}

	private void GetLootItemsOpenPanel()
	{
		// The loot is rolled once and that same list is both passed to BundleAndPurchaseItems and
		// used for the UI data, so the panel shows what was bundled.
		List<LootResult> lootList = m_lootBoxManager.GetLootItems(m_lootBoxType, m_lootTableData, m_levelupRewardData);
		m_lootBoxManager.BundleAndPurchaseItems (lootList, m_lootBoxType);
        LootUIDataContainer uiData = m_lootBoxManager.GetUIDataContainer(lootList, m_lootUIItemBuilder, m_lootBoxType, m_lootTableData,m_spriteRepositoryController);
        
		if (m_lootBoxType == LootBoxType.TUTORIAL_BOX)
		{
			TrashTutorialSpecialOrder ();	
		}
		m_messageService.Send ("HIDE_TOP_CONTAINER");
		m_messageService.Send("SHOW_LOOT_BOX_PANEL", new object[] {uiData});

		AnalyticsHelper.Instance.LogLootOpen(m_lootBoxType, m_origin);
		AnalyticsHelper.Instance.UpdateScreen(AnalyticsHelper.ScreenName.GAMEPLAY_LOOTBOX_OPEN);
	}

	/// <summary>
	/// Runs at most once: it returns early when ORDER_SPECIAL_CLEARED is complete, and marks that
	/// step complete before looking for an order, so later tutorial boxes skip it even when no
	/// order was found.
	/// </summary>
	private void TrashTutorialSpecialOrder()
	{
		if (m_tutorialManager.IsComplete(TutorialStep.ORDER_SPECIAL_CLEARED))
			return;
		
		int index = 0;
		m_tutorialManager.SetComplete(TutorialStep.ORDER_SPECIAL_CLEARED);
		ISlotable WO = m_orderBoardManager.WorkOrderCompletedViaRun;
		if (WO != null)
		{
			// The index is read before DestroyWorkOrder while the order is still on the board; it
			// feeds both the DESTROY_WORK_ORDER message and the saved slot whose special package
			// is cleared.
			index = m_orderBoardManager.GetWorkOrderIndexById(WO.WorkOrderID);
			m_messageService.Send("DESTROY_WORK_ORDER", new object[]{index});
			m_orderBoardManager.DestroyWorkOrder(WO);
			m_orderBoardManager.WorkOrderCompletedViaRun = null;
			m_gamePlayerService.Data.SlotData[index].ClearSpecialPackage();
			m_gamePlayerService.Save();

		}
	}
}
