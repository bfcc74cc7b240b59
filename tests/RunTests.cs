/*
 * Drives the work-order run end to end through the game's messages and Host. Each test sets up a
 * player with ToBoard, starts a slot with ToPlay, and then calls physics and lifecycle callbacks
 * by name through Host.SendMessage to reach completion, failure, pause or the board's slot timers.
 * The helpers run in that order: ToPlay expects the board state that ToBoard leaves behind, and it
 * sends the loading callbacks close first, then open. All tests share state through ServiceLocator
 * services and Host.Find lookups, so each one starts from NewPlayer and Restart. Private panel
 * fields are read by reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using AssetBundleManagement;
using StandInHost;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The work-order run: pick an order on the board, load, count down, drive, then complete or fail.
/// </summary>
public class RunTests
{
	/// <summary>
	/// A player past the tutorial, on the work order board.
	/// </summary>
	private static void ToBoard(int a_playerLevel = 1)
	{
		TestGame.NewPlayer();
		// Every TutorialStep value is marked, not only the story step, so no step is left pending
		// when the game boots again.
		foreach (TutorialStep t_step in Enum.GetValues(typeof(TutorialStep)))
		{
			Host.Find<TutorialManager>().SetComplete(t_step);
		}
		ServiceLocator.GetService<GamePlayerService>().SetPlayerLevel(a_playerLevel);
		// The restart comes after the level and steps are set, so the boot that follows starts
		// from them; the first test expects MENU_WORKORDER_SELECT at this point.
		TestGame.Restart();
	}

	/// <summary>
	/// Plays the slot: the loading panel closes and opens as that panel would, and the countdown runs out.
	/// </summary>
	private static void ToPlay(int a_slot)
	{
		// The close callback has to come before the open callback: the load test reaches
		// GAME_READY only after the close and GAME_COUNTDOWN only after the open.
		TestGame.Send(AppMessages.ON_PLAY_RUN_PRESSED, a_slot);
		TestGame.Send(AppMessages.LOADING_CLOSE_FINISHED);
		TestGame.Send(AppMessages.LOADING_OPEN_FINISHED);
		// 3.5 seconds is enough to get past the countdown; the load test expects GAME_PLAY after
		// this span.
		Host.Run(3.5f);
	}

	/// <summary>
	/// Imitates the vehicle touching the finish. A new object tagged Player passes its collider to
	/// OnTriggerEnter2D on the FinishLine under the loaded map. The call is made by name, so no
	/// physics step has to run.
	/// </summary>
	private static void CrossFinishLine()
	{
		GameObject t_vehicle = new GameObject("vehicle");
		t_vehicle.tag = "Player";
		FinishLine t_finishLine = Host.Find<MapGenerator>().gameObject.GetComponentInChildren<FinishLine>();
		Host.SendMessage(t_finishLine, "OnTriggerEnter2D", t_vehicle.AddComponent<Collider2D>());
	}

	/// <summary>
	/// Each pass is one collision with an object on the ROADMASK layer. With slot 0, one hit leaves
	/// 3 packages delivered, and the fourth hit fails the run.
	/// </summary>
	private static void HitRoad(int a_times)
	{
		GameObject t_road = new GameObject("road");
		t_road.layer = LayerMask.NameToLayer(GameConstants.ROADMASK);
		for (int i = 0; i < a_times; i++)
		{
			Host.SendMessage(Host.Find<StackManager>(), "OnCollisionEnter2D", new Collision2D(t_road));
		}
	}

	/// <summary>
	/// Payouts are measured as the difference in this count before and after a run.
	/// </summary>
	private static int Gold()
	{
		return ServiceLocator.GetService<GameConfigService>().GameItemConfig.GetNumConsumableOwned<GoldConsumable>();
	}

	private static T Field<T>(object a_owner, string a_name)
	{
		// If the name is wrong, GetField returns null and the call throws a
		// NullReferenceException; if the type argument is wrong, the cast throws an
		// InvalidCastException.
		return (T)a_owner.GetType().GetField(a_name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(a_owner);
	}

	[Fact]
	public void PlayingASlotSetsItsWorkOrderAndLoadsOrOpensTheBoosterMachine()
	{
		ToBoard();
		// No slot 9: PlayRunCommand has no check and fails on the empty slot before it changes anything (the engine
		// would log the exception for the board's button); the board stays and still plays.
		Assert.ThrowsAny<Exception>(() => TestGame.Send(AppMessages.ON_PLAY_RUN_PRESSED, 9));
		Assert.Equal(GameState.MENU_WORKORDER_SELECT, TestGame.State);
		Assert.Null(Host.Find<GamePlayManager>().GetActiveWorkOrder());

		// On a fresh level-1 board, slot 1 holds work order 2, and pressing it goes straight to
		// LOAD.
		TestGame.Send(AppMessages.ON_PLAY_RUN_PRESSED, 1);

		Assert.Equal(2, Host.Find<GamePlayManager>().GetActiveWorkOrder().ID);
		Assert.Equal(GameState.LOAD, TestGame.State);

		// ToBoard starts a new player, so nothing from the level-1 press carries over. At level 3
		// the same kind of press ends in MENU_BOOSTER_MACHINE instead of LOAD.
		ToBoard(3);
		TestGame.Send(AppMessages.ON_PLAY_RUN_PRESSED, 0);
		Assert.Equal(GameState.MENU_BOOSTER_MACHINE, TestGame.State);
	}

	[Fact]
	public void LoadingBuildsTheRunAndTheCountdownStartsIt()
	{
		ToBoard();
		// Recording starts before the press, so each list captures every message sent after this
		// point under its name.
		List<object[]> t_loadingPanel = TestGame.Record("SHOW_LOADING_PANEL");
		List<object[]> t_loaded = TestGame.Record("LOADING_COMPLETE");

		TestGame.Send(AppMessages.ON_PLAY_RUN_PRESSED, 1);
		// The press sends SHOW_LOADING_PANEL exactly once, and its single argument is false.
		Assert.Equal(new object[] { false }, Assert.Single(t_loadingPanel));
		TestGame.Send(AppMessages.LOADING_CLOSE_FINISHED);

		Assert.Equal(GameState.GAME_READY, TestGame.State);
		Assert.Single(t_loaded);
		// The run is already built after the close callback alone: map 0, five packages on the
		// stack, and the "jungle" bundle loaded.
		Assert.Equal(0, Host.Find<MapGenerator>().MapData.ID);
		Assert.Equal(5, Host.Find<StackManager>().GetDeliveredPackageCount());
		Assert.True(ServiceLocator.GetService<AssetLoader>().GetCurrentLoadedAssetBundles().ContainsKey("jungle"));

		TestGame.Send(AppMessages.LOADING_OPEN_FINISHED);
		RunTimer t_runTimer = Host.Find<RunTimer>();
		Assert.Equal(GameState.GAME_COUNTDOWN, TestGame.State);
		// During the countdown the 100-second timer is set but stopped; it starts only when play
		// begins.
		Assert.Equal(100f, t_runTimer.RemainingSeconds);
		Assert.False(t_runTimer.IsRunning);

		Host.Run(3.5f);
		Assert.Equal(GameState.GAME_PLAY, TestGame.State);
		Assert.True(t_runTimer.IsRunning);

		VehicleManager t_vehicle = Host.Find<VehicleManager>();
		// One second of gas has to move the vehicle forward. After that, one second of braking
		// with the gas released has to bring Speed to exactly 0.
		Host.Find<PlayerInput>().GasDown();
		Host.Run(1f);
		Assert.True(t_vehicle.Speed > 0f && t_vehicle.transform.position.x > 0f);
		Host.Find<PlayerInput>().GasRelease();
		Host.Find<PlayerInput>().BrakeDown();
		Host.Run(1f);
		Assert.Equal(0f, t_vehicle.Speed);
	}

	[Fact]
	public void CrossingTheFinishLinePaysSavesAndShowsTheResults()
	{
		ToBoard();
		ToPlay(0);
		int t_gold = Gold();
		HitRoad(1);
		// The completion is checked through the WORK_ORDER_COMPLETE line written to the console.
		// The finally block puts the original writer back even if the crossing throws.
		TextWriter t_console = Console.Out;
		StringWriter t_log = new StringWriter();
		Console.SetOut(t_log);
		try
		{
			CrossFinishLine();
		}
		finally
		{
			Console.SetOut(t_console);
		}

		Assert.Equal(GameState.GAME_COMPLETE, TestGame.State);
		Assert.Matches("WORK_ORDER_COMPLETE: \\d+, WIN", t_log.ToString());
		// The payout works out as 50 for the order plus 3 delivered packages at 5 each, so gold
		// rises by 65.
		Assert.Equal(t_gold + 50 + 3 * 5, Gold());
		Assert.Equal(3, ServiceLocator.GetService<GamePlayerService>().Data.TotalPackagesDelivered);
		// Two seconds later the vehicle has stopped and the summary panel is showing; its coin
		// text shows only the base 50.
		Host.Run(2f);
		Assert.Equal(0f, Host.Find<VehicleManager>().Speed);
		Assert.Equal(GameState.MENU_SUMMARY, TestGame.State);
		DeliverySuccessPanel t_panel = Host.Find<DeliverySuccessPanel>();
		Assert.True(t_panel.gameObject.activeSelf);
		Assert.Equal("50", Field<TextMeshProUGUI>(t_panel, "m_coinsEarnedText").text);

		t_panel.OnHomePressed();

		Assert.Equal(GameState.MENU_WORKORDER_SELECT, TestGame.State);
		Assert.False(t_panel.gameObject.activeSelf);
		// Restart reloads from the saves, so the package total and the extra 65 gold still being
		// there shows they were saved when the run completed.
		TestGame.Restart();
		Assert.Equal(3, ServiceLocator.GetService<GamePlayerService>().Data.TotalPackagesDelivered);
		Assert.Equal(t_gold + 65, Gold());
	}

	[Fact]
	public void LosingTheLastPackageFailsTheRunAndTheAdvertReturnsToTheBoard()
	{
		ToBoard();
		List<object[]> t_gameOver = TestGame.Record("SHOW_GAME_OVER_PANEL");
		ToPlay(0);

		// Three hits leave the run in play, and the fourth fails it, with exactly one game-over
		// panel message.
		HitRoad(3);
		Assert.Equal(GameState.GAME_PLAY, TestGame.State);
		HitRoad(1);

		Assert.Equal(GameState.GAME_FAIL, TestGame.State);
		Assert.Single(t_gameOver);
		Assert.True(Host.Find<GameOverRetryPanel>().gameObject.activeSelf);
		// Crossing the finish after a failure leaves the state at GAME_FAIL.
		CrossFinishLine();
		Assert.Equal(GameState.GAME_FAIL, TestGame.State);

		// The ad button is reached through its private m_adButton field and clicked by invoking
		// onClick; the two seconds that follow cover the return to the board.
		Field<Button>(Host.Find<GameOverManager>(), "m_adButton").onClick.Invoke();
		Host.Run(2f);

		Assert.Equal(GameState.MENU_WORKORDER_SELECT, TestGame.State);
		Assert.False(Host.Find<GameOverRetryPanel>().gameObject.activeSelf);
	}

	[Fact]
	public void GameOverYesPlaysTheSameOrderAgainAndNoOrBackReturnsToTheBoard()
	{
		ToBoard();
		ToPlay(0);
		HitRoad(4);
		GameOverRetryPanel t_retry = Host.Find<GameOverRetryPanel>();

		// Yes goes through LOAD again, so the loading callbacks are sent by hand here. The
		// reloaded order is the same one, ID 1.
		t_retry.OnYesPress();

		Assert.Equal(GameState.LOAD, TestGame.State);
		Assert.False(t_retry.gameObject.activeSelf);
		TestGame.Send(AppMessages.LOADING_CLOSE_FINISHED);
		TestGame.Send(AppMessages.LOADING_OPEN_FINISHED);
		Host.Run(3.5f);
		Assert.Equal(GameState.GAME_PLAY, TestGame.State);
		Assert.Equal(1, Host.Find<GamePlayManager>().GetActiveWorkOrder().ID);
		HitRoad(4);
		Assert.Equal(GameState.GAME_FAIL, TestGame.State);
		// No, pressed from GAME_FAIL, goes back to the board and hides the retry panel.
		t_retry.OnNoPress();
		Assert.Equal(GameState.MENU_WORKORDER_SELECT, TestGame.State);
		Assert.False(t_retry.gameObject.activeSelf);

		ToPlay(0);
		HitRoad(4);
		// The back button pressed on the fail panel ends the same way as No.
		IxvoVia.GCBackButtonMessenger.BackButtonPressed();
		Assert.Equal(GameState.MENU_WORKORDER_SELECT, TestGame.State);
		Assert.False(t_retry.gameObject.activeSelf);
	}

	[Fact]
	public void PauseHoldsTheRunTimerAndTheMapUntilResumed()
	{
		ToBoard();
		ToPlay(0);
		RunTimer t_runTimer = Host.Find<RunTimer>();
		Host.Run(1f);

		// Once OnApplicationPause reaches the GameplayCoordinator, the next two seconds leave the
		// timer's remaining seconds unchanged and the Obstacle disabled.
		Host.SendMessage(Host.Find<GameplayCoordinator>(), "OnApplicationPause", false);
		float t_remaining = t_runTimer.RemainingSeconds;
		Host.Run(2f);

		Assert.Equal(GameState.GAME_PAUSE, TestGame.State);
		Assert.Equal(t_remaining, t_runTimer.RemainingSeconds);
		Assert.False(Host.Find<Obstacle>().enabled);

		// After the back button resumes the run, two seconds have to take more than 1.5 s off the
		// timer, which shows it is running again.
		IxvoVia.GCBackButtonMessenger.BackButtonPressed();
		Host.Run(2f);

		Assert.Equal(GameState.GAME_PLAY, TestGame.State);
		Assert.True(t_runTimer.RemainingSeconds < t_remaining - 1.5f);
		Assert.True(Host.Find<Obstacle>().enabled);
	}

	[Fact]
	public void ACompletedOrderWaitsOnItsTimerAboveLevelOne()
	{
		ToBoard(2);
		List<object[]> t_board = TestGame.Record("SHOW_WORKORDERS");
		OrderBoardManager t_orderBoard = Host.Find<OrderBoardManager>();
		ToPlay(1);
		CrossFinishLine();
		Host.Run(2f);
		Host.Find<DeliverySuccessPanel>().OnHomePressed();

		// At level 2, completing slot 1 turns that slot into a TimerSlotUIDataItem.
		TimerSlotUIDataItem t_timer = Assert.IsType<TimerSlotUIDataItem>(t_orderBoard.GetSlotItemByIndex(1));
		// UPDATE_TIMERS carries the time to measure against. At 100 s ahead the slot has 499 to
		// 500 s left, so its timer started at about 600 s, and the item object stays the same.
		TestGame.Send(AppMessages.UPDATE_TIMERS, DateTime.UtcNow.AddSeconds(100));
		Assert.InRange(t_timer.SecondsLeft, 499, 500);
		Assert.Same(t_timer, t_orderBoard.GetSlotItemByIndex(1));

		// At 600 s the timer has run out: slot 1 is work order 2 again and can be played. Since
		// recording began, SHOW_WORKORDERS has been sent twice.
		TestGame.Send(AppMessages.UPDATE_TIMERS, DateTime.UtcNow.AddSeconds(600));

		Assert.Equal(2, Assert.IsType<WorkOrderUIDataItem>(t_orderBoard.GetSlotItemByIndex(1)).WorkOrderID);
		Assert.Equal(2, t_board.Count);
		TestGame.Send(AppMessages.ON_PLAY_RUN_PRESSED, 1);
		Assert.Equal(GameState.LOAD, TestGame.State);
	}

	[Fact]
	public void AtTheTopLevelARunCompletesWithNoNextLevelCosts()
	{
		ToBoard(6);
		int t_gold = Gold();
		ToPlay(1);
		CrossFinishLine();
		Host.Run(2f);

		Assert.Equal(GameState.MENU_SUMMARY, TestGame.State);
		DeliverySuccessPanel t_panel = Host.Find<DeliverySuccessPanel>();
		Assert.True(t_panel.gameObject.activeSelf);
		// At level 6 the gold bar text on the upgrade display reads "0", and slot 1 still goes
		// onto a timer.
		Assert.Equal("0", Field<TextMeshProUGUI>(Field<UpgradeProgressDisplay>(t_panel, "m_upgradeProgressDisplay"), "m_goldBarText").text);
		Assert.IsType<TimerSlotUIDataItem>(Host.Find<OrderBoardManager>().GetSlotItemByIndex(1));
		TestGame.Restart();
		Assert.Equal(5, ServiceLocator.GetService<GamePlayerService>().Data.TotalPackagesDelivered);
		// The payout is 80 for the order plus 5 packages at 8 each, 120 in all, and it survives
		// Restart.
		Assert.Equal(t_gold + 80 + 5 * 8, Gold());
	}

	[Fact]
	public void TheRunTimerRunningOutFailsTheRun()
	{
		ToBoard();
		ToPlay(0);

		// Run in 0.5-second frames, the run is still in play 89 s later and has failed 1.5 s after
		// that, which places the timeout between those two points.
		Host.Run(89f, 0.5f);
		Assert.Equal(GameState.GAME_PLAY, TestGame.State);
		Host.Run(1.5f, 0.5f);

		Assert.Equal(GameState.GAME_FAIL, TestGame.State);
	}

	[Fact]
	public void ADestroyedCoordinatorNoLongerFailsTheRunInTheFailZone()
	{
		ToBoard();
		ToPlay(0);
		// Destroy takes effect at the end of a frame, so one Host.Frame finishes the removal
		// before the fail-zone message is sent.
		UnityEngine.Object.Destroy(Host.Find<GameplayCoordinator>().gameObject);
		Host.Frame();

		TestGame.Send("ON_ENTER_FAIL_ZONE");

		Assert.Equal(GameState.GAME_PLAY, TestGame.State);
	}

	[Fact]
	public void AtLevelOneTheCompletedOrderStaysOnTheBoard()
	{
		ToBoard();
		// At level 1, slot 2 holds order 3, and after completion it stays a playable work order
		// rather than becoming a timer.
		ToPlay(2);
		CrossFinishLine();
		Host.Run(2f);
		Host.Find<DeliverySuccessPanel>().OnHomePressed();

		Assert.Equal(3, Assert.IsType<WorkOrderUIDataItem>(Host.Find<OrderBoardManager>().GetSlotItemByIndex(2)).WorkOrderID);
	}
}
