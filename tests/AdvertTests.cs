/*
 * Drives the advert flow end to end through the test host. Each test starts a new player, records
 * chosen bus messages, sends a command message, advances frames or time with Host, and checks
 * rewards, screens and game state. Monetization placement states and show results are set
 * beforehand to pick the outcome. xUnit makes a new class instance per test, so m_rewarded starts
 * empty in each.
 */
using System;
using System.Collections.Generic;
using IxvoVia.Adverts;
using IxvoVia.Adverts.AdvertRequests;
using StandInHost;
using UnityEngine.Monetization;
using Xunit;

public class AdvertTests
{
	private readonly List<CraftableBoosterDataItem> m_rewarded = new List<CraftableBoosterDataItem>();

	private void WatchAdForBooster(CraftableBoosterDataItem a_booster)
	{
		// The WatchAdSuccess delegate appends to m_rewarded, so a rewarded booster shows up there;
		// the booster itself is the second payload value.
		TestGame.Send("WATCH_ADVERT_TO_GET_POWERUP", new WatchAdSuccess(m_rewarded.Add), a_booster);
	}

	[Fact]
	public void ReadyAdvertIsShownAndRewardsOneFrameAfterItEnds()
	{
		TestGame.NewPlayer();
		List<object[]> t_started = TestGame.Record("ENABLE_ADVERT_LOADING_SCREEN_CLOSE_BUTTON");
		List<object[]> t_audio = TestGame.Record(AppMessages.AD_AUDIO_ACTIVE);
		CraftableBoosterDataItem t_booster = new CraftableBoosterDataItem { BoosterMachineButtonType = BoosterMachineButtonType.Advert };

		WatchAdForBooster(t_booster);

		// The loading close button is enabled at once, but the reward only lands after one more
		// frame.
		Assert.Single(t_started);
		Assert.Empty(m_rewarded);
		Host.Frame();
		Assert.Same(t_booster, Assert.Single(m_rewarded));
		Assert.Equal(new object[] { true }, t_audio[t_audio.Count - 1]);
	}

	[Fact]
	public void NoFillEndsInTheNotAvailableScreenWithoutReward()
	{
		TestGame.NewPlayer();
		List<object[]> t_notAvailable = TestGame.Record("SHOW_ADVERT_NOT_AVAILIABLE_SCREEN");
		List<object[]> t_hidden = TestGame.Record("HIDE_ADVERT_LOADING_SCREEN");
		// Waiting keeps the request pending with no screen. Only after NoFill and 0.2 s does the
		// not-available screen show, with two localisation keys, and the loading screen hide once.
		Monetization.SetPlacementState(AdvertZones.ADD_BOOSTER, PlacementContentState.Waiting);

		WatchAdForBooster(new CraftableBoosterDataItem());
		Assert.Empty(t_notAvailable);
		Monetization.SetPlacementState(AdvertZones.ADD_BOOSTER, PlacementContentState.NoFill);
		Host.Run(0.2f);

		Assert.Equal(new object[] { "Adverts/NoAdvertSorry", "Adverts/AdvertNotAvailable" }, Assert.Single(t_notAvailable));
		Assert.Single(t_hidden);
		Assert.Empty(m_rewarded);
	}

	[Fact]
	public void RequestWithoutItsPopupShowsTheLoadedAdvertOnlyWhenAsked()
	{
		TestGame.NewPlayer();
		int t_completed = 0;
		// With a_activatePopupOnInit false the request stops at REQUESTED_AD_READY, and the
		// completion callback runs inside ShowAdWhenReady with no frame advanced.
		BeanRewardedAdvertRequest t_request = new BeanRewardedAdvertRequest(AdvertZones.SHOP_LOOT, "", "", "", ServiceLocator.GetService<MessageService>(),
			a_onAdCompleted: () => t_completed++, a_activatePopupOnInit: false);

		AdvertManager.Instance.RequestAdvert(t_request);
		Assert.Equal(AdvertRequestState.REQUESTED_AD_READY, t_request.CurrentAdvertRequestState);
		Assert.Equal(0, t_completed);
		t_request.ShowAdWhenReady();

		Assert.Equal(1, t_completed);
	}

	[Fact]
	public void SkippedAdvertIsNotRewarded()
	{
		TestGame.NewPlayer();
		Monetization.NextShowResult = ShowResult.Skipped;

		WatchAdForBooster(new CraftableBoosterDataItem());
		Host.Run(0.2f);

		Assert.Empty(m_rewarded);
	}

	[Fact]
	public void DisabledAdServiceIsARequestFailure()
	{
		TestGame.NewPlayer();
		List<object[]> t_notAvailable = TestGame.Record("SHOW_ADVERT_NOT_AVAILIABLE_SCREEN");
		// Disabled on the GAME_OVER placement counts as a failure: one not-available screen, and
		// the state stays at the new player's TUTORIAL_INTRO.
		Monetization.SetPlacementState(AdvertZones.GAME_OVER, PlacementContentState.Disabled);

		TestGame.Send(AppMessages.ON_REFRESH_RUN_WATCH_AD_PRESSED);
		Host.Run(0.2f);

		Assert.Single(t_notAvailable);
		Assert.Equal(GameState.TUTORIAL_INTRO, TestGame.State);
	}

	[Fact]
	public void CachedAdvertOlderThanTheReservationWindowIsNotReused()
	{
		UnityAdsAdCache t_cache = new UnityAdsAdCache();
		t_cache.CacheAd(new ShowAdPlacementContent("zone", PlacementContentState.Ready), AdvertTypeEnum.REWARDED_VIDEO, AdvertTagEnum.DEFAULT);

		// A freshly cached advert passes HasAd with a 4-minute span but not with a 6-minute one,
		// and GetAd returns null for it.
		Assert.True(t_cache.HasAd(AdvertTypeEnum.REWARDED_VIDEO, AdvertTagEnum.DEFAULT, TimeSpan.FromMinutes(4)));
		Assert.False(t_cache.HasAd(AdvertTypeEnum.REWARDED_VIDEO, AdvertTagEnum.DEFAULT, TimeSpan.FromMinutes(6)));
		Assert.Null(t_cache.GetAd(AdvertTypeEnum.REWARDED_VIDEO, AdvertTagEnum.DEFAULT));
	}

	[Fact]
	public void GameOverAdvertHidesThePanelAndGoesBackToTheBoard()
	{
		TestGame.NewPlayer();
		List<object[]> t_hidden = TestGame.Record("HIDE_GAME_OVER_PANEL");

		TestGame.Send(AppMessages.ON_REFRESH_RUN_WATCH_AD_PRESSED);
		// Nothing hides until a frame passes; then the panel hides once and the board state is
		// entered.
		Assert.Empty(t_hidden);
		Host.Frame();

		Assert.Single(t_hidden);
		Assert.Equal(GameState.MENU_WORKORDER_SELECT, TestGame.State);
	}

	[Fact]
	public void LootAdvertUnlocksNoItemButTheExtraLootItem()
	{
		TestGame.NewPlayer();
		GameItemsConfig t_items = ServiceLocator.GetService<GameConfigService>().GameItemConfig;
		int t_gems = t_items.GetNumConsumableOwned<GemConsumable>();
		List<object[]> t_complete = TestGame.Record("ON_LOOT_BOX_REWARDED_AD_COMPLETE");

		TestGame.Send(AppMessages.ON_LOOT_BOX_WATCH_AD_PRESSED, t_items.GetItemData("gems"));
		Host.Frame();

		Assert.Single(t_complete);
		// The gem count is the same before and after, so the advert only sends
		// ON_LOOT_BOX_REWARDED_AD_COMPLETE.
		Assert.Equal(t_gems, t_items.GetNumConsumableOwned<GemConsumable>());
	}

	[Fact]
	public void OrderBoardAdvertFinishesTheSlotTimer()
	{
		TestGame.NewPlayer();
		OrderBoardManager t_board = Host.Find<OrderBoardManager>();
		List<object[]> t_audio = TestGame.Record(AppMessages.AD_AUDIO_ACTIVE);
		t_board.GenerateOrderBoardSlotItems(1, Host.Find<StackManager>(), Host.Find<LevelupRewardData>(), Host.Find<LocalisationData>());
		// Slot 0 first holds a work order; an advert runs for it and leaves the last
		// AD_AUDIO_ACTIVE value true.
		TestGame.Send(AppMessages.ON_WATCH_AD_TO_DESTROY_WORK_ORDER_PRESSED, 0);
		Host.Frame();
		Assert.Equal(new object[] { true }, t_audio[t_audio.Count - 1]);

		// Destroying slot 0's work order turns the slot into a timer. The second advert finishes
		// that timer, sending false and index 0, and a work order returns to the slot.
		t_board.DestroyWorkOrder(t_board.GenerateOrderBoardSlotItems(1, Host.Find<StackManager>(), Host.Find<LevelupRewardData>(), Host.Find<LocalisationData>())[0]);
		Assert.IsType<TimerSlotUIDataItem>(t_board.GetSlotItemByIndex(0));
		List<object[]> t_finish = TestGame.Record("FINISH_ORDER_BOARD_SLOT_TIMER");

		TestGame.Send(AppMessages.ON_WATCH_AD_TO_DESTROY_WORK_ORDER_PRESSED, 0);
		Host.Frame();

		Assert.Equal(new object[] { false, 0 }, Assert.Single(t_finish));
		Assert.IsType<WorkOrderUIDataItem>(t_board.GetSlotItemByIndex(0));
	}
}
