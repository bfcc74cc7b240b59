/*
 * Drives the booster flow through the test host, from buying boosters at the machine before a run
 * to launching them in the run and getting them back at game over. ToMachine builds a fresh player
 * with a level, the story run done and some owned boosters, then restarts and sends the play
 * message so the machine panel opens. Purchases are observed by recording
 * CRAFT_POWER_UP_PURCHASE_REQUEST messages and reading the crafted type back with Crafted. Private
 * fields of panels and HUD buttons are read by reflection through Field. Run tests follow a fixed
 * order: Go, loading close, loading open, then 3.5 seconds of host time before any launch.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using IxvoVia;
using IxvoVia.PopupManager;
using StandInHost;
using TMPro;
using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The booster machine before a run (gems, a token or an advert, then Go) and launching boosters during the run.
/// </summary>
public class BoosterTests
{
	/// <summary>
	/// A getter, so every access asks the service locator again and sees the config of whatever
	/// player the last NewPlayer or Restart set up.
	/// </summary>
	private static GameItemsConfig Items
	{
		get { return ServiceLocator.GetService<GameConfigService>().GameItemConfig; }
	}

	/// <summary>
	/// Looked up on each access, so it still finds the panel after TestGame.Restart.
	/// </summary>
	private static BoosterMachinePanel Panel
	{
		get { return Host.Find<BoosterMachinePanel>(); }
	}

	/// <summary>
	/// Item id for a booster type, for example MONSTER_MINI gives "booster_monster_mini".
	/// PurchaseItem and IsItemOwned both take this form.
	/// </summary>
	private static string ItemID(BoosterType a_type)
	{
		return "booster_" + a_type.ToString().ToLower();
	}

	/// <summary>
	/// Reads a private instance field by name. If no such field exists, GetField returns null and
	/// the call throws, so a renamed field fails the test right here. A field of another type fails
	/// at the cast.
	/// </summary>
	private static T Field<T>(object a_owner, string a_name)
	{
		return (T)a_owner.GetType().GetField(a_name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(a_owner);
	}

	/// <summary>
	/// A player at that level, past the story run, owning those boosters, plays the first order: the booster machine
	/// opens.
	/// </summary>
	private static void ToMachine(int a_level, params BoosterType[] a_owned)
	{
		TestGame.NewPlayer();
		// Marking the story run complete before the restart lets the play message open the booster
		// machine.
		Host.Find<TutorialManager>().SetComplete(TutorialStep.STORY_RUN);
		ServiceLocator.GetService<GamePlayerService>().SetPlayerLevel(a_level);
		foreach (BoosterType t_type in a_owned)
		{
			// Each owned booster is granted once, with a null callback and quantity 1.
			Items.PurchaseItem(ItemID(t_type), null, 1, true, true, false, Origin.NONE);
		}
		// The restart comes after the level and items are set, so the machine opens on a game that
		// starts with them.
		TestGame.Restart();
		// The 0 sent with the play message plays the first order.
		TestGame.Send(AppMessages.ON_PLAY_RUN_PRESSED, 0);
	}

	/// <summary>
	/// From the booster machine: Go, the run starts, the booster is launched and the run fails.
	/// </summary>
	private static void LaunchAndFail(BoosterType a_type)
	{
		Panel.OnGoPressed();
		// The loading messages go close first, then open. The host then runs 3.5 seconds, after
		// which the run is in GAME_PLAY and launches are taken.
		TestGame.Send(AppMessages.LOADING_CLOSE_FINISHED);
		TestGame.Send(AppMessages.LOADING_OPEN_FINISHED);
		Host.Run(3.5f);
		TestGame.Send(AppMessages.ON_LAUNCH_BOOSTER_PRESSED, a_type);
		// Entering the fail zone ends the run and shows the save-powerups panel, which the
		// game-over test relies on.
		TestGame.Send("ON_ENTER_FAIL_ZONE");
	}

	/// <summary>
	/// The booster type of the a_index-th recorded craft request. Each request's first argument is
	/// a BoosterUIDataItem.
	/// </summary>
	private static BoosterType Crafted(List<object[]> a_requests, int a_index = 0)
	{
		return ((BoosterUIDataItem)a_requests[a_index][0]).Type;
	}

	[Fact]
	public void MachineOffersOnlyTheUnequippedBoostersTheLevelAllows()
	{
		// A level 3 machine has two slots, as the full-machine test shows. Slot 0 holds the owned
		// MONSTER_MINI, so a gem press can only craft the other booster this level allows,
		// STACK_FREEZE.
		ToMachine(3, BoosterType.MONSTER_MINI);
		List<object[]> t_requests = TestGame.Record("CRAFT_POWER_UP_PURCHASE_REQUEST");

		Assert.True(Panel.gameObject.activeSelf);
		Assert.Same(Host.Find<BoosterUILibrary>().GetSpriteByType(BoosterType.MONSTER_MINI), Panel.BoostersImage[0].sprite);
		Assert.True(Panel.GemButton.interactable);
		Panel.OnGemPressed();

		// The crafted booster is shown by its localisation key and becomes owned. Slot 1 changes
		// to the unlocked icon.
		Assert.Equal(BoosterType.STACK_FREEZE, Crafted(t_requests));
		Assert.Equal("Boosters/FreezeStack", Field<TextMeshProUGUI>(Panel, "m_boosterName").text);
		Assert.True(Items.IsItemOwned(ItemID(BoosterType.STACK_FREEZE)));
		Assert.Same(Panel.unlockedPowerUpIcon.sprite, Panel.BoostersImage[1].sprite);
	}

	[Fact]
	public void FullMachineOffersNoPurchase()
	{
		// Both slots of a level 3 machine are already filled, so the gem, advert and token buttons
		// are all off.
		ToMachine(3, BoosterType.MONSTER_MINI, BoosterType.STACK_FREEZE);

		Assert.False(Panel.GemButton.interactable);
		Assert.False(Panel.AdButton.interactable);
		Assert.False(Panel.TokenButton.interactable);
	}

	[Fact]
	public void GemsBuyABoosterOnlyWhenEnoughAreOwned()
	{
		ToMachine(3);
		List<object[]> t_requests = TestGame.Record("CRAFT_POWER_UP_PURCHASE_REQUEST");
		List<object[]> t_offers = TestGame.Record("POPULATE_SINGLE_GEM_PURCHASE_BUTTON");
		// A new player starts with 10 gems. The first craft takes the balance from 10 to 0.
		Assert.Equal(10, Items.GetNumConsumableOwned<GemConsumable>());

		Panel.OnGemPressed();
		Assert.Equal(0, Items.GetNumConsumableOwned<GemConsumable>());
		Assert.True(Items.IsItemOwned(ItemID(Crafted(t_requests))));
		// The gem button stays off until the delivery animation event fires, so a second craft
		// cannot start while one is being delivered.
		Assert.False(Panel.GemButton.interactable);

		Panel.MechAnimEvent_OnBoosterDeliveryFinished();
		Assert.True(Panel.GemButton.interactable);
		// With 0 gems this press records no second craft request. It sends one
		// POPULATE_SINGLE_GEM_PURCHASE_BUTTON instead, with a list of shop items and 10 as its
		// arguments.
		Panel.OnGemPressed();

		Assert.Single(t_requests);
		Assert.Equal(0, Items.GetNumConsumableOwned<GemConsumable>());
		Assert.IsType<List<ShopUIDataItem>>(Assert.Single(t_offers)[0]);
		Assert.Equal(10, t_offers[0][1]);
	}

	[Fact]
	public void TokenBuysABoosterAndStartsTheTokenWait()
	{
		ToMachine(3);
		List<object[]> t_requests = TestGame.Record("CRAFT_POWER_UP_PURCHASE_REQUEST");
		PlayerData t_data = ServiceLocator.GetService<GamePlayerService>().Data;
		// One token is granted so the token button can craft.
		Host.Find<TransactionManager>().GiveBoosterToken(1);

		Panel.OnTokenPressed();

		Assert.Equal(0, Items.GetNumConsumableOwned<BoosterTokenConsumable>());
		Assert.True(Items.IsItemOwned(ItemID(Crafted(t_requests))));
		// BoosterTokenEndTime is stored as a UTC file time. The press sets it about an hour ahead,
		// checked as between 59 and 60 minutes from now.
		Assert.InRange(DateTime.FromFileTimeUtc(t_data.BoosterTokenEndTime) - DateTime.UtcNow, TimeSpan.FromMinutes(59), TimeSpan.FromMinutes(60));

		Panel.MechAnimEvent_OnBoosterDeliveryFinished();
		// While the wait runs, the token button stays off even after delivery finishes, and
		// pressing it records no second request.
		Assert.False(Panel.TokenButton.interactable);
		Panel.OnTokenPressed();
		Assert.Single(t_requests);

		// Setting the end time one second in the past and running one frame ends the wait. One
		// token comes back and the end time is reset to 0.
		t_data.BoosterTokenEndTime = DateTime.UtcNow.AddSeconds(-1).ToFileTimeUtc();
		Host.Frame();
		Assert.Equal(1, Items.GetNumConsumableOwned<BoosterTokenConsumable>());
		Assert.Equal(0, t_data.BoosterTokenEndTime);
	}

	[Fact]
	public void AdvertsFillTheSlotsOneAfterAnother()
	{
		ToMachine(4);
		List<object[]> t_requests = TestGame.Record("CRAFT_POWER_UP_PURCHASE_REQUEST");

		// An advert press records nothing until a frame has passed, so the craft happens on the
		// advert's result rather than on the press.
		Panel.OnAdvertPressed();
		Assert.Empty(t_requests);
		Host.Frame();
		Assert.True(Items.IsItemOwned(ItemID(Crafted(t_requests))));

		Panel.MechAnimEvent_OnBoosterDeliveryFinished();
		Panel.OnAdvertPressed();
		Host.Frame();

		// The second advert crafts a different booster into slot 1. Gems stay at 10, so adverts
		// spend no currency.
		Assert.NotEqual(Crafted(t_requests, 0), Crafted(t_requests, 1));
		Assert.True(Items.IsItemOwned(ItemID(Crafted(t_requests, 1))));
		Assert.Same(Panel.unlockedPowerUpIcon.sprite, Panel.BoostersImage[1].sprite);
		Assert.Equal(10, Items.GetNumConsumableOwned<GemConsumable>());
	}

	[Fact]
	public void GoLoadsTheRunWithTheMachinesBoosters()
	{
		ToMachine(3);
		List<object[]> t_requests = TestGame.Record("CRAFT_POWER_UP_PURCHASE_REQUEST");
		Panel.OnGemPressed();

		// Go switches the game to LOAD and hands the crafted booster to BoosterManager as the
		// run's only active booster.
		Panel.OnGoPressed();

		Assert.Equal(GameState.LOAD, TestGame.State);
		Assert.Equal(Crafted(t_requests), Assert.Single(Host.Find<BoosterManager>().GetActiveBoosterUIItems()).Type);
	}

	[Fact]
	public void HudButtonsLaunchTheRunsBoostersAndHoldTheirRingsInAPause()
	{
		// HUD buttons follow the order the boosters are passed here. The third button stays hidden
		// because only two are equipped.
		ToMachine(3, BoosterType.STACK_FREEZE, BoosterType.MONSTER_MINI);
		List<object[]> t_fills = TestGame.Record("START_BOOSTER_BUTTON_FILL");
		Panel.OnGoPressed();
		TestGame.Send(AppMessages.LOADING_CLOSE_FINISHED);
		TestGame.Send(AppMessages.LOADING_OPEN_FINISHED);
		Host.Run(3.5f);
		List<BoosterHUDButton> t_buttons = Field<List<BoosterHUDButton>>(Host.Find<BoosterHUDMediator>(), "m_boosterButtons");
		Assert.Equal(GameState.GAME_PLAY, TestGame.State);
		Assert.False(Panel.gameObject.activeSelf);
		Assert.Equal(new[] { BoosterType.STACK_FREEZE, BoosterType.MONSTER_MINI }, new[] { t_buttons[0].BoosterType, t_buttons[1].BoosterType });
		Assert.False(t_buttons[2].gameObject.activeSelf);

		// A second STACK_FREEZE is bought before launching, so STACK_FREEZE is still owned after
		// its launch, while the single MONSTER_MINI is used up.
		Items.PurchaseItem(ItemID(BoosterType.STACK_FREEZE), null, 1, true, true, false, Origin.NONE);
		t_buttons[0].Button.onClick.Invoke();
		t_buttons[1].Button.onClick.Invoke();

		Assert.True(Items.IsItemOwned(ItemID(BoosterType.STACK_FREEZE)));
		Assert.False(Items.IsItemOwned(ItemID(BoosterType.MONSTER_MINI)));
		// The second fill message carries 8 seconds and MONSTER_MINI. Pressing a running booster
		// again sends no new fill, so the count stays 2.
		Assert.Equal(new object[] { 8f, BoosterType.MONSTER_MINI }, t_fills[1]);
		Assert.True(Field<GameObject>(t_buttons[1], "m_pressed").activeSelf);
		t_buttons[1].Button.onClick.Invoke();
		Assert.Equal(2, t_fills.Count);
		// After 4 of the 8 seconds the ring shows the remaining share, 4/8 = 0.5, checked loosely
		// between 0.45 and 0.55.
		Host.Run(4f);
		Image t_ring = Field<Image>(t_buttons[1], "m_circleFill");
		float t_held = t_ring.fillAmount;
		Assert.InRange(t_held, 0.45f, 0.55f);

		// Every popup on top is closed through its second button until none is left, so the back
		// button below acts on the run.
		for (PopUpConfig t_tip = PopUpManager.Instance.TopPopUp; t_tip != null; t_tip = PopUpManager.Instance.TopPopUp)
		{
			PopUpManager.Instance.PressButton(t_tip, t_tip.m_secondButton);
		}
		// The first back press pauses the run, and 3 paused seconds leave the ring unchanged. The
		// second back press resumes it.
		GCBackButtonMessenger.BackButtonPressed();
		Host.Run(3f);
		Assert.Equal(t_held, t_ring.fillAmount);
		GCBackButtonMessenger.BackButtonPressed();
		Host.Run(2f);
		// Two more seconds make 6 of 8 elapsed, leaving 2/8 = 0.25. Another 2.5 seconds pass the
		// 8-second end and show the finished marker.
		Assert.InRange(t_ring.fillAmount, 0.2f, 0.3f);
		Host.Run(2.5f);
		Assert.True(Field<GameObject>(t_buttons[1], "m_finished").activeSelf);
	}

	[Fact]
	public void GameOverGivesTheUsedBoosterBackForGemsOrAWatchedAdvert()
	{
		ToMachine(3);
		List<object[]> t_requests = TestGame.Record("CRAFT_POWER_UP_PURCHASE_REQUEST");
		List<object[]> t_insufficient = TestGame.Record("PLAYER_HAS_INSUFFICIENT_GEMS");
		Panel.OnGemPressed();
		BoosterType t_type = Crafted(t_requests);
		LaunchAndFail(t_type);
		GameOverSavePowerupsPanel t_save = Host.Find<GameOverSavePowerupsPanel>();
		GameOverRetryPanel t_retry = Host.Find<GameOverRetryPanel>();
		Assert.True(t_save.gameObject.activeSelf);
		// The balance is cut to 4. The save costs 5, so the first press only sends
		// PLAYER_HAS_INSUFFICIENT_GEMS with 5 and takes nothing.
		Items.SpendAmountOfItem<GemConsumable>(Items.GetNumConsumableOwned<GemConsumable>() - 4, true);

		t_save.OnGemPress();
		Assert.Equal(new object[] { 5 }, Assert.Single(t_insufficient));
		Assert.Equal(4, Items.GetNumConsumableOwned<GemConsumable>());
		Assert.False(Items.IsItemOwned(ItemID(t_type)));
		Host.Find<TransactionManager>().GiveGems(1);
		// With one more gem the balance is 5. The press spends it to 0, returns the used booster
		// and swaps the save panel for the retry panel.
		t_save.OnGemPress();
		Assert.Equal(0, Items.GetNumConsumableOwned<GemConsumable>());
		Assert.True(Items.IsItemOwned(ItemID(t_type)));
		Assert.False(t_save.gameObject.activeSelf);
		Assert.True(t_retry.gameObject.activeSelf);

		// Yes on retry goes back to the booster machine, where the returned booster is owned
		// again, so the same type can be launched and failed a second time.
		t_retry.OnYesPress();
		Assert.Equal(GameState.MENU_BOOSTER_MACHINE, TestGame.State);
		LaunchAndFail(t_type);
		// The next advert is forced to end as Skipped, which returns nothing. The following press
		// returns the booster after one frame, so the forced result covers one advert only.
		Monetization.NextShowResult = ShowResult.Skipped;
		t_save.OnAdPress();
		Host.Run(0.2f);
		Assert.False(Items.IsItemOwned(ItemID(t_type)));
		t_save.OnAdPress();
		Host.Frame();
		Assert.True(Items.IsItemOwned(ItemID(t_type)));
		Assert.True(t_retry.gameObject.activeSelf);
	}

	[Fact]
	public void LevelEditorButtonsActivateTheLauncherUntilTheBoosterEnds()
	{
		TestGame.NewPlayer();
		// The level editor input is loaded on its own. m_secondsLeft holds the remaining seconds
		// for each running booster.
		LevelEditorBoosterPlayerInput t_input = (LevelEditorBoosterPlayerInput)Host.Load(typeof(LevelEditorBoosterPlayerInput))[0];
		Dictionary<BoosterType, float> t_running = Field<Dictionary<BoosterType, float>>(Host.Find<BoosterLauncher>(), "m_secondsLeft");

		t_input.ActivateBooster2();
		// ActivateBooster2 starts TURBO_BOOST with 5 seconds. Its entry is gone once they run out,
		// here within 5.5 seconds.
		Assert.Equal(5f, t_running[BoosterType.TURBO_BOOST]);

		Host.Run(5.5f);
		Assert.Empty(t_running);
	}

	[Fact]
	public void PausedBoostersKeepTheirTimeUntilTheRunResumes()
	{
		TestGame.NewPlayer();
		BoosterLauncher t_launcher = Host.Find<BoosterLauncher>();
		Dictionary<BoosterType, float> t_running = Field<Dictionary<BoosterType, float>>(t_launcher, "m_secondsLeft");
		// STACK_FREEZE starts with 8 seconds, the same 8 the HUD fill message carried.
		t_launcher.Activate(BoosterType.STACK_FREEZE);

		TestGame.Send("GAME_PAUSE_STATE");
		// While GAME_PAUSE_STATE holds, 10 seconds of host time take nothing off. After
		// GAME_PLAY_STATE, 8.5 seconds end it.
		Host.Run(10f);
		Assert.Equal(8f, t_running[BoosterType.STACK_FREEZE]);

		TestGame.Send("GAME_PLAY_STATE");
		Host.Run(8.5f);
		Assert.Empty(t_running);
	}
}
