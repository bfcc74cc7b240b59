/*
 * Checks purchases through the shop. ShopItem opens the shop from the top bar and takes items from
 * the recorded SHOW_SHOP_PANEL arguments. Buy sends ON_SHOP_BUY_PRESSED with that item and lets
 * half a second pass. Balances are read from the owned-consumable counts. Real-money items depend
 * on AppStore, whose added products and Pays flag decide whether an item is granted. Loot boxes
 * open either through a purchase or directly through ON_OPEN_LOOT_BOX_PRESSED, and Pause sends the
 * exit behaviour's pause callbacks that schedule or clear notifications.
 */
using System;
using System.Collections.Generic;
using StandInHost;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests
{
	private static GameItemsConfig Items
	{
		get { return ServiceLocator.GetService<GameConfigService>().GameItemConfig; }
	}

	private static int Gold
	{
		get { return Items.GetNumConsumableOwned<GoldConsumable>(); }
	}

	private static int Gems
	{
		get { return Items.GetNumConsumableOwned<GemConsumable>(); }
	}

	private static int Tokens
	{
		get
		{
			// The four token kinds are summed, so a loot box's token grant can be checked whatever
			// kind it gives.
			return Items.GetNumConsumableOwned<TokenEngineConsumable>() + Items.GetNumConsumableOwned<TokenGripConsumable>()
				+ Items.GetNumConsumableOwned<TokenSuspensionConsumable>() + Items.GetNumConsumableOwned<TokenHandlingConsumable>();
		}
	}

	/// <summary>
	/// Opens the shop from the top bar, as the player does, and finds the item among the tabs sent to the shop screen.
	/// </summary>
	private static ShopUIDataItem ShopItem(string a_itemID)
	{
		// Recording starts before the press, so t_shown[0] is the panel message that this press
		// causes.
		List<object[]> t_shown = TestGame.Record(AppMessages.SHOW_SHOP_PANEL);
		Host.Find<TopContainer>().OnShopOffersPressed();
		List<ShopUIDataItem> t_items = new List<ShopUIDataItem>();
		// Arguments 1 to 5 of the message are cast to item lists and merged. Find returns null
		// when no list holds the ID.
		for (int i = 1; i <= 5; i++)
		{
			t_items.AddRange((List<ShopUIDataItem>)t_shown[0][i]);
		}
		return t_items.Find((ShopUIDataItem t_item) => t_item.GCGameItem.ItemID == a_itemID);
	}

	private static void Buy(string a_itemID, Origin a_origin = Origin.SHOP)
	{
		TestGame.Send("ON_SHOP_BUY_PRESSED", ShopItem(a_itemID), a_origin);
		// Half a second passes so any timed purchase steps can finish before the test reads
		// balances.
		Host.Run(0.5f);
	}

	private static void Pause(bool a_paused)
	{
		Host.SendMessage(Host.Find<NotificationExitBehaviour>(), "OnApplicationPause", a_paused);
	}

	[Fact]
	public void LootBoxBoughtWithCoinsIsPaidOpenedAndGranted()
	{
		TestGame.NewPlayer();
		List<object[]> t_panel = TestGame.Record("SHOW_LOOT_BOX_PANEL");
		List<object[]> t_enable = TestGame.Record(AppMessages.ON_SHOP_ENABLE_PURCHASE);
		int t_tokens = Tokens;

		// A new player has 150 gold. The toolbox purchase spends nothing and opens no loot panel,
		// but purchasing is re-enabled once.
		Buy("box_mechanics_toolbox");

		Assert.Equal(150, Gold);
		Assert.Equal(t_tokens, Tokens);
		Assert.Empty(t_panel);
		Assert.Single(t_enable);

		Host.Find<TransactionManager>().GiveGold(1000);
		// With 1150 gold the toolbox costs 250, leaving 900. It opens one panel with three items,
		// an extra item, and six more tokens.
		Buy("box_mechanics_toolbox");

		Assert.Equal(900, Gold);
		LootUIDataContainer t_loot = (LootUIDataContainer)Assert.Single(t_panel)[0];
		Assert.Equal(LootBoxType.MECHANICS_TOOLBOX, t_loot.LootBoxType);
		Assert.Equal(3, t_loot.Items.Count);
		Assert.Equal(t_tokens + 6, Tokens);
		Assert.NotNull(t_loot.ExtraItem);
	}

	[Fact]
	public void StoreItemsAreGrantedOnlyWhenTheStorePays()
	{
		TestGame.NewPlayer();
		List<object[]> t_noData = TestGame.Record(AppMessages.NO_ITEM_PRODUCT_DATA);
		List<object[]> t_enable = TestGame.Record(AppMessages.ON_SHOP_ENABLE_PURCHASE);
		// A store product exists only after it is added to AppStore, and its PriceString becomes
		// the shop item's Cost.
		AppStore.AddProduct(new StoreProduct { Id = "gems_pack_small", Price = 1.99f, PriceString = "1.99", CurrencyCode = "EUR" });
		Assert.Equal("1.99", ShopItem("gems_pack_small").Cost);
		// Pays is left unset, so neither pack changes the starting 10 gems or 150 gold, yet each
		// one re-enables purchasing.
		Buy("gems_pack_small");
		Buy("coins_pack_small");

		Assert.Equal(10, Gems);
		Assert.Equal(150, Gold);
		Assert.Equal(2, t_enable.Count);
		Assert.Empty(t_noData);

		// Items with no AppStore product send NO_ITEM_PRODUCT_DATA with the purchase origin and
		// are not owned afterwards.
		Buy("offer_starter");
		Buy("vip_pass", Origin.VIP_PASS);

		Assert.Equal(new object[] { Origin.SHOP }, t_noData[0]);
		Assert.Equal(new object[] { Origin.VIP_PASS }, t_noData[1]);
		Assert.False(Items.IsItemOwned("offer_starter"));
		Assert.False(Items.IsItemOwned("vip_pass"));
	}

	[Fact]
	public void RefusedStoreLootBoxDoesNotOpenOnALaterStorePurchase()
	{
		TestGame.NewPlayer();
		List<object[]> t_panel = TestGame.Record("SHOW_LOOT_BOX_PANEL");
		AppStore.AddProduct(new StoreProduct { Id = "gems_pack_small", Price = 1.99f, PriceString = "1.99", CurrencyCode = "EUR" });
		// The crate purchase is refused. The later paid gem pack adds 100 gems (10 to 110) but
		// does not open the earlier crate.
		Buy("box_mechanics_crate");
		AppStore.Pays = true;
		Buy("gems_pack_small");

		Assert.Equal(110, Gems);
		Assert.Empty(t_panel);
	}

	[Fact]
	public void FreeBoxAdvertOpensTheBoxAndTimesTheNotifications()
	{
		TestGame.NewPlayer();
		// With LootboxTimeOverride set to 1, the free box's notification under ID 912 is due 50 to
		// 61 s ahead.
		SROptions.Current.LootboxTimeOverride = 1;
		List<object[]> t_panel = TestGame.Record("SHOW_LOOT_BOX_PANEL");

		Buy("box_free_box");

		Assert.Equal(LootBoxType.FREE_BOX, ((LootUIDataContainer)Assert.Single(t_panel)[0]).LootBoxType);
		LocalNotificationDevice.Notification t_freeLoot = LocalNotificationDevice.Pending[912];
		Assert.InRange((t_freeLoot.FireTime - DateTime.Now).TotalSeconds, 50, 61);
		Assert.Equal("rdir=" + GameConstants.OPEN_SHOP_LOOTBOX, t_freeLoot.Action);
		// A pause before the box is ready schedules nothing under 867. After 61 s of frames, a
		// pause schedules it 9 to 10 minutes out, and resuming removes it.
		Pause(true);
		Assert.False(LocalNotificationDevice.Pending.ContainsKey(867));
		Pause(false);

		Host.Run(61f, 1f);
		Pause(true);

		Assert.InRange((LocalNotificationDevice.Pending[867].FireTime - DateTime.Now).TotalMinutes, 9, 10);
		Pause(false);
		Assert.False(LocalNotificationDevice.Pending.ContainsKey(867));

		// Once the story step is done, tapping 912 makes the next boot open the shop on
		// LOOT_BOXES. The boot after that is back on the board, so the tap only affects one boot.
		Host.Find<TutorialManager>().SetComplete(TutorialStep.STORY_RUN);
		LocalNotificationDevice.Tap(912);
		TestGame.Restart();
		Assert.Equal(GameState.MENU_SHOP, TestGame.State);
		Assert.Equal(ShopState.LOOT_BOXES, Host.Find<ShopManager>().ShopState);
		TestGame.Restart();
		Assert.Equal(GameState.MENU_WORKORDER_SELECT, TestGame.State);
	}

	[Fact]
	public void RewardBoxesOpenFreeAndOtherBoxesAreBought()
	{
		TestGame.NewPlayer();
		Host.Find<TransactionManager>().GiveGold(1000);
		List<object[]> t_panel = TestGame.Record("SHOW_LOOT_BOX_PANEL");
		List<object[]> t_tip = TestGame.Record("HIDE_TUTORIAL_TIP");
		int t_tokens = Tokens;

		// Across the three opens, tokens rise by 6 and gold drops by 250 for the toolbox opened
		// from the cosmetics screen. Three panels open, and HIDE_TUTORIAL_TIP is sent once.
		TestGame.Send(AppMessages.ON_OPEN_LOOT_BOX_PRESSED, LootBoxType.SPECIAL_DELIVERY, Origin.VIP);
		TestGame.Send(AppMessages.ON_OPEN_LOOT_BOX_PRESSED, LootBoxType.SPECIAL_DELIVERY, Origin.SPECIAL_EVENT_REWARD);
		int t_gold = Gold;
		TestGame.Send(AppMessages.ON_OPEN_LOOT_BOX_PRESSED, LootBoxType.MECHANICS_TOOLBOX, Origin.COSMETICS_SCREEN);

		Assert.Equal(3, t_panel.Count);
		Assert.Equal(t_gold - 250, Gold);
		Assert.Equal(t_tokens + 6, Tokens);
		Assert.Single(t_tip);
	}

	[Fact]
	public void TutorialBoxClearsTheTutorialSpecialOrderAndSaves()
	{
		TestGame.NewPlayer();
		Host.Find<TutorialManager>().SetComplete(TutorialStep.STORY_RUN);
		TestGame.Restart();
		OrderBoardManager t_board = Host.Find<OrderBoardManager>();
		GamePlayerService t_player = ServiceLocator.GetService<GamePlayerService>();
		// Slot 0 is marked as holding a special package and saved, and the board is told that slot
		// was completed by a run, before the tutorial box opens.
		t_player.Data.SlotData[0].HasSpecialPackage = true;
		t_player.Save();
		t_board.WorkOrderCompletedViaRun = t_board.GetSlotItemByIndex(0);
		List<object[]> t_destroyed = TestGame.Record("DESTROY_WORK_ORDER");

		TestGame.Send(AppMessages.ON_OPEN_LOOT_BOX_PRESSED, LootBoxType.TUTORIAL_BOX, Origin.RUN_COMPLETION);

		// Opening the box destroys work order 0, puts slot 0 on a timer and completes
		// ORDER_SPECIAL_CLEARED. The checks after Restart show the cleared flag and the step were
		// saved.
		Assert.Equal(new object[] { 0 }, Assert.Single(t_destroyed));
		Assert.IsType<TimerSlotUIDataItem>(t_board.GetSlotItemByIndex(0));
		Assert.True(Host.Find<TutorialManager>().IsComplete(TutorialStep.ORDER_SPECIAL_CLEARED));
		TestGame.Restart();
		Assert.False(ServiceLocator.GetService<GamePlayerService>().Data.SlotData[0].HasSpecialPackage);
		Assert.True(Host.Find<TutorialManager>().IsComplete(TutorialStep.ORDER_SPECIAL_CLEARED));
	}

	[Fact]
	public void DecoratorsWithEveryCosmeticOwnedGrantNothing()
	{
		TestGame.NewPlayer();
		Host.Find<TransactionManager>().GiveGold(1000);
		Host.Find<TransactionManager>().PurchaseAllCosmetics(CosmeticType.NONE, Rarity.NONE);
		List<object[]> t_panel = TestGame.Record("SHOW_LOOT_BOX_PANEL");
		int t_allOwned = 0;
		Items.OnAllCosmeticsOwned = () => t_allOwned++;

		TestGame.Send(AppMessages.ON_OPEN_LOOT_BOX_PRESSED, LootBoxType.DECORATORS_TOOLBOX, Origin.COSMETICS_SCREEN);
		Buy("box_decorators_toolbox");

		// With every cosmetic owned, the direct open and the shop purchase each call
		// OnAllCosmeticsOwned once. Gold stays at 1150 and no panel opens.
		Assert.Equal(2, t_allOwned);
		Assert.Equal(1150, Gold);
		Assert.Empty(t_panel);
	}

	[Fact]
	public void AdvertUnlocksTheExtraLootItem()
	{
		TestGame.NewPlayer();
		List<object[]> t_panel = TestGame.Record("SHOW_LOOT_BOX_PANEL");
		List<object[]> t_done = TestGame.Record("ON_LOOT_BOX_REWARDED_AD_COMPLETE");
		TestGame.Send(AppMessages.ON_OPEN_LOOT_BOX_PRESSED, LootBoxType.MECHANICS_TOOLBOX, Origin.SHOP);
		LootUIDataItem t_extra = ((LootUIDataContainer)Assert.Single(t_panel)[0]).ExtraItem;
		int t_tokens = Tokens;

		TestGame.Send(AppMessages.ON_LOOT_BOX_WATCH_AD_PRESSED, t_extra.GameItem);
		Host.Run(1f);
		TestGame.Send(AppMessages.ON_LOOT_BOX_WATCH_AD_PRESSED, t_extra.GameItem);
		Host.Run(1f);

		// Both watches of the same extra item complete an ad, but tokens rise by the item's Amount
		// only once.
		Assert.Equal(2, t_done.Count);
		Assert.Equal(t_tokens + t_extra.Amount, Tokens);
	}

	[Fact]
	public void RestorePurchasesGivesBackOnceTheNonConsumablesTheStoreWasPaidFor()
	{
		TestGame.NewPlayer();
		List<object[]> t_popup = TestGame.Record("TOGGLE_RESTORE_PURCHASES_POPUP");

		TestGame.Send("ON_RESTORE_PURCHASE", true);

		// A restore with nothing bought shows the popup once, counts one AppStore restore and
		// grants nothing.
		Assert.Equal(new object[] { true }, Assert.Single(t_popup));
		Assert.Equal(1, AppStore.Restores);
		Assert.False(Items.IsItemOwned("vip_pass"));
		Assert.Equal(150, Gold);

		AppStore.AddProduct(new StoreProduct { Id = "vip_pass", Price = 4.99f, PriceString = "4.99", CurrencyCode = "EUR" });
		AppStore.AddProduct(new StoreProduct { Id = "gems_pack_small", Price = 1.99f, PriceString = "1.99", CurrencyCode = "EUR" });
		AppStore.Pays = true;
		Buy("vip_pass", Origin.VIP_PASS);
		Buy("gems_pack_small");
		// After the paid purchases, NewInstall starts a fresh install. Two restores update the
		// wallet only once. The next boot owns vip_pass and remove_ads, but the gem pack is not
		// given back, so gems stay at the starting 10.
		TestGame.NewInstall();
		List<object[]> t_wallet = TestGame.Record(AppMessages.UPDATE_WALLET);
		TestGame.Send("ON_RESTORE_PURCHASE", true);
		TestGame.Send("ON_RESTORE_PURCHASE", true);
		Assert.Single(t_wallet);
		TestGame.Restart();

		Assert.True(Items.IsItemOwned("vip_pass"));
		Assert.True(Items.IsItemOwned("remove_ads"));
		Assert.Equal(10, Gems);
	}
}
