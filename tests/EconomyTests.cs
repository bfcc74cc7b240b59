/*
 * Checks the balances and ownership kept by GameItemsConfig and changed through
 * TransactionManager, along with the events, messages and top bar they drive, the store purchase
 * path and the top bar's navigation. Each test begins with TestGame.NewPlayer, which grants the
 * first-time bundle, so the sums below start from 150 gold and 10 gems. TestGame.Record returns a
 * list of each recorded send's arguments, and the last entry holds the latest value.
 * TestGame.Restart is used to check what is kept from one start to the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using IxvoVia;
using StandInHost;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class EconomyTests
{
	private static GameItemsConfig Items
	{
		// A getter, so it always reads the current player's config from the service locator.
		get { return ServiceLocator.GetService<GameConfigService>().GameItemConfig; }
	}

	private static TransactionManager Transactions
	{
		get { return Host.Find<TransactionManager>(); }
	}

	private static T Field<T>(object a_owner, string a_name)
	{
		// Reads a private instance field by name. A missing name makes GetField return null and
		// the call throw.
		return (T)a_owner.GetType().GetField(a_name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(a_owner);
	}

	[Fact]
	public void FirstStartGrantsTheFirstTimeBundleOnce()
	{
		TestGame.NewPlayer();

		// The bundle gives 150 gold, 10 gems and one grip token.
		Assert.True(Items.IsItemOwned("first_time_bundle"));
		Assert.Equal(150, Items.GetNumConsumableOwned<GoldConsumable>());
		Assert.Equal(10, Items.GetNumConsumableOwned<GemConsumable>());
		Assert.Equal(1, Items.GetNumConsumableOwned<TokenGripConsumable>());
		Transactions.SpendAmountOfItem<GoldConsumable>(100);

		// After spending 100 gold and restarting, gold is 50 and gems are still 10, so the bundle
		// is not granted again.
		TestGame.Restart();

		Assert.Equal(50, Items.GetNumConsumableOwned<GoldConsumable>());
		Assert.Equal(10, Items.GetNumConsumableOwned<GemConsumable>());
	}

	[Fact]
	public void GivesRaiseBalancesTheirEventsAndTheTopBar()
	{
		TestGame.NewPlayer();
		List<object[]> t_gold = TestGame.Record("UPDATE_GOLD");
		List<object[]> t_gems = TestGame.Record("UPDATE_GEMS");
		List<object[]> t_xp = TestGame.Record("UPDATE_XP");
		List<string> t_events = new List<string>();
		Transactions.EngineTokenTransaction += () => t_events.Add("engine");
		Transactions.GripTokenTransaction += () => t_events.Add("grip");
		Transactions.SuspensionTokenTransaction += () => t_events.Add("suspension");
		Transactions.HandlingTokenTransaction += () => t_events.Add("handling");

		Transactions.GiveGold(25);
		Transactions.GiveGems(5);
		Transactions.GiveEngineUpgradeToken(2);
		Transactions.GiveGripUpgradeToken(2);
		Transactions.GiveSuspensionUpgradeToken(2);
		Transactions.GiveHandlingUpgradeToken(2);
		// Each token give fires only its own event, in the order the gives are made.
		Assert.Equal(new[] { "engine", "grip", "suspension", "handling" }, t_events);
		Transactions.GiveBoosterToken(4);

		// Each upgrade token count ends at 3, the 2 given on top of 1 already held.
		Assert.Equal(new List<int> { 3, 3, 3, 3 }, Host.Find<UpgradeManager>().GetTokensOwned());
		Assert.Equal(4, Items.GetNumConsumableOwned<BoosterTokenConsumable>());
		// The last gold update is 150 + 25 = 175 and the last gem update is 10 + 5 = 15. The top
		// bar texts match both.
		Assert.Equal(175, t_gold[t_gold.Count - 1][0]);
		Assert.Equal(15, t_gems[t_gems.Count - 1][0]);
		Assert.Equal(1, t_xp[t_xp.Count - 1][0]);
		TopContainer t_topBar = Host.Find<TopContainer>();
		Assert.Equal("175", Field<TextMeshProUGUI>(t_topBar, "m_coinsText").text);
		Assert.Equal("15", Field<TextMeshProUGUI>(t_topBar, "m_jewelsText").text);
	}

	[Fact]
	public void SpendTakesOnlyWhatIsOwned()
	{
		TestGame.NewPlayer();
		List<object[]> t_sounds = TestGame.Record("SFX_PLAY_PURCHASE");

		// Spending 4 of 10 succeeds. Spending 7 of the remaining 6 fails and takes nothing, so the
		// balance is 6 and the purchase sound plays once, for the successful spend only.
		Assert.True(Transactions.SpendAmountOfItem<GemConsumable>(4));
		Assert.False(Transactions.SpendAmountOfItem<GemConsumable>(7));

		Assert.Equal(6, Items.GetNumConsumableOwned<GemConsumable>());
		Assert.Single(t_sounds);
	}

	[Fact]
	public void PurchaseAllCosmeticsOwnsTheMatchingIncludedOnesAndSavesOnce()
	{
		TestGame.NewPlayer();
		// Console output is captured so save log lines can be counted. The writer is restored in
		// finally, so a throw cannot leave the console redirected.
		TextWriter t_console = Console.Out;
		StringWriter t_log = new StringWriter();
		Console.SetOut(t_log);
		try
		{
			Transactions.PurchaseAllCosmetics(CosmeticType.WHEELS, Rarity.COMMON);
		}
		finally
		{
			Console.SetOut(t_console);
		}

		Assert.True(Items.IsItemOwned("wheel_common_1"));
		Assert.True(Items.IsItemOwned("wheel_common_2"));
		Assert.False(Items.IsItemOwned("wheel_rare_1"));
		// Exactly one "items_Config.gcg Completed" line means the whole batch is saved once, not
		// once per item.
		Assert.Single(t_log.ToString().Split('\n'), (string t_line) => t_line.Contains("items_Config.gcg Completed"));

		// NONE for both type and rarity buys wheel_epic_1 but leaves wheel_epic_2 unowned, so only
		// the included items are bought.
		Transactions.PurchaseAllCosmetics(CosmeticType.NONE, Rarity.NONE);

		Assert.True(Items.IsItemOwned("wheel_epic_1"));
		Assert.False(Items.IsItemOwned("wheel_epic_2"));
	}

	[Fact]
	public void StoreRefusesAnUnpaidIAPPurchaseAndOneOfAProductItHasNot()
	{
		TestGame.NewPlayer();
		bool? t_result = null;

		// Both purchases go to a store that has no gems_pack_small product, before and after Pays
		// is set. The last callback reports false, and nothing is granted.
		Items.PurchaseItem("gems_pack_small", (bool a_success) => t_result = a_success, 1, true, true, false, Origin.SHOP);
		AppStore.Pays = true;
		Items.PurchaseItem("gems_pack_small", (bool a_success) => t_result = a_success, 1, true, true, false, Origin.SHOP);

		Assert.False(t_result);
		Assert.Equal(10, Items.GetNumConsumableOwned<GemConsumable>());
		Assert.False(Items.IsItemOwned("gems_pack_small"));
		Assert.False(Items.IsItemOwned("remove_ads"));
	}

	[Fact]
	public void PaidIAPPurchaseGrantsItsContentsAndRemovesAds()
	{
		TestGame.NewPlayer();
		// With the product registered and Pays set, the purchase completes. Gems go from 10 to
		// 110, and remove_ads becomes owned with the pack.
		AppStore.AddProduct(new StoreProduct { Id = "gems_pack_small", Price = 1.99f, PriceString = "1.99", CurrencyCode = "EUR" });
		AppStore.Pays = true;
		Items.PurchaseItem("gems_pack_small", null, 1, true, true, false, Origin.SHOP);

		Assert.Equal(110, Items.GetNumConsumableOwned<GemConsumable>());
		Assert.True(Items.IsItemOwned("remove_ads"));
	}

	[Fact]
	public void UpgradeNotificationIsReadyOnlyWithAllTokensAndGold()
	{
		TestGame.NewPlayer();
		List<object[]> t_checks = TestGame.Record("CHECK_UPGRADE_NOTIFICATION");

		Transactions.GiveEngineUpgradeToken(1);
		Transactions.GiveGripUpgradeToken(1);
		Transactions.GiveSuspensionUpgradeToken(1);
		Transactions.GiveHandlingUpgradeToken(1);
		Transactions.GiveGold(50);
		Transactions.SpendAmountOfItem<GoldConsumable>(1);

		// One CHECK_UPGRADE_NOTIFICATION is sent per change. Its flag is true only after the gold
		// give, when all four tokens and 150 + 50 = 200 gold are held. It is false again at 199.
		Assert.Equal(new object[] { false, false, false, false, true, false }, t_checks.ConvertAll((object[] t_data) => t_data[0]));
	}

	[Fact]
	public void BalancesOwnedItemsAndLevelSurviveARestartAndTheTopBarShowsThem()
	{
		TestGame.NewPlayer();
		// Gems at 10 + 7 = 17, the rare wheel and level 3 must all still be there after the
		// restart. Gold stays at 150.
		Transactions.GiveGems(7);
		Transactions.PurchaseAllCosmetics(CosmeticType.WHEELS, Rarity.RARE);
		ServiceLocator.GetService<GamePlayerService>().SetPlayerLevel(3);

		TestGame.Restart();

		Assert.Equal(17, Items.GetNumConsumableOwned<GemConsumable>());
		Assert.True(Items.IsItemOwned("wheel_rare_1"));
		Assert.Equal(3, ServiceLocator.GetService<GamePlayerService>().GetPlayerLevel());
		TopContainer t_topBar = Host.Find<TopContainer>();
		Assert.Equal("150", Field<TextMeshProUGUI>(t_topBar, "m_coinsText").text);
		Assert.Equal("17", Field<TextMeshProUGUI>(t_topBar, "m_jewelsText").text);
		Assert.Equal("3", Field<TextMeshProUGUI>(t_topBar, "m_xpText").text);
	}

	[Fact]
	public void TopBarIsShownSetAndItsButtonsOpenTheirScreens()
	{
		TestGame.NewPlayer();
		// Both tutorial steps are marked complete before the restart, so the back steps below
		// return to MENU_WORKORDER_SELECT.
		Host.Find<TutorialManager>().SetComplete(TutorialStep.STORY_RUN);
		Host.Find<TutorialManager>().SetComplete(TutorialStep.ORDER_BOARD_TIP_POPUP);
		TestGame.Restart();
		TopContainer t_topBar = Host.Find<TopContainer>();
		ShopManager t_shop = Host.Find<ShopManager>();
		List<object[]> t_shown = TestGame.Record(AppMessages.SHOW_SHOP_PANEL);
		List<object[]> t_vip = TestGame.Record(AppMessages.VIP_STATE);

		TestGame.Send("HIDE_TOP_CONTAINER");
		Assert.False(t_topBar.gameObject.activeSelf);
		TestGame.Send("SHOW_TOP_CONTAINER");
		Assert.True(t_topBar.gameObject.activeSelf);
		TestGame.Send("HIDE_TOP_CONTAINER");
		// SET_TOP_CONTAINER shows the bar again after a hide, with the settings button chosen over
		// the back button.
		TestGame.Send("SET_TOP_CONTAINER", SettingsBackState.SETTINGS, ComponentState.ON, ComponentState.ON);
		Assert.True(t_topBar.gameObject.activeSelf);
		Assert.True(Field<GameObject>(t_topBar, "m_settingsButton").activeSelf);
		Assert.False(Field<GameObject>(t_topBar, "m_backButton").activeSelf);

		// The gems button opens the shop on its gems page with origin HUD_GEMS and shows the back
		// button.
		t_topBar.OnGemsPressed();
		Assert.Equal(GameState.MENU_SHOP, TestGame.State);
		Assert.Equal((ShopState.GEMS, Origin.HUD_GEMS), (t_shop.ShopState, t_shop.Origin));
		Assert.True(Field<GameObject>(t_topBar, "m_backButton").activeSelf);
		// ON_SHOP_PRESSED inside the shop adds a second SHOW_SHOP_PANEL. Coins and offers then add
		// entries 2 and 3.
		TestGame.Send(AppMessages.ON_SHOP_PRESSED);
		Assert.Equal(2, t_shown.Count);
		t_topBar.OnCoinsPressed();
		Assert.Equal(ShopState.COINS, t_shown[2][0]);
		t_topBar.OnShopOffersPressed();
		Assert.Equal(ShopState.OFFERS, t_shown[3][0]);
		// TutorialManager.OnShopPressed is private, so it is invoked by reflection. It opens the
		// loot boxes page with origin TUTORIAL.
		typeof(TutorialManager).GetMethod("OnShopPressed", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Host.Find<TutorialManager>(), null);
		Assert.Equal((ShopState.LOOT_BOXES, Origin.TUTORIAL), (t_shop.ShopState, t_shop.Origin));
		t_topBar.OnBackPressed();
		Assert.Equal(GameState.MENU_WORKORDER_SELECT, TestGame.State);
		// From order select, ON_SHOP_PRESSED changes neither the state nor the shown count, which
		// stays 5.
		TestGame.Send(AppMessages.ON_SHOP_PRESSED);
		Assert.Equal(GameState.MENU_WORKORDER_SELECT, TestGame.State);
		Assert.Equal(5, t_shown.Count);

		t_topBar.OnVehiclePressed();
		Assert.Equal(GameState.MENU_VEHICLE_UPGRADE, TestGame.State);
		t_topBar.OnCustomisePressed();
		Assert.Equal(GameState.MENU_VEHICLE_COSMETICS, TestGame.State);
		t_topBar.OnSettingsPressed();
		Assert.Equal(GameState.MENU_SETTINGS, TestGame.State);
		// The device back button returns from settings to order select, the same place the top
		// bar's back button leads.
		GCBackButtonMessenger.BackButtonPressed();
		Assert.Equal(GameState.MENU_WORKORDER_SELECT, TestGame.State);
		t_topBar.OnLeaderboardPressed();
		Assert.Equal(GameState.MENU_LEADERBOARD, TestGame.State);
		t_topBar.OnBackPressed();
		Assert.Equal(GameState.MENU_WORKORDER_SELECT, TestGame.State);

		// The VIP button sends VIP_STATE with origin NONE.
		t_topBar.OnVipPressed();
		Assert.Equal(Origin.NONE, t_vip[0][0]);
	}
}
