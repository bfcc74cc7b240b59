/*
 * Tutorial tests that stand in for the UI by sending the messages and animation events the panels
 * would send, then checking the game state, the top popup and the tip panel. ToStoryRunPopup
 * replays intro end, loading close and loading open in that order. PressTopPopUp presses a button
 * on whichever popup is on top, and CrossFinishLine fakes a trigger contact. ShownTip reads which
 * tip child is visible. The tests also cover the back key, app pause and popup priority.
 */
using System.Collections.Generic;
using IxvoVia;
using IxvoVia.PopupManager;
using StandInHost;
using UnityEngine;
using Xunit;

/// <summary>
/// The tutorial (intro, story run, outro, tips), popups, the back key and pause.
/// </summary>
public class TutorialTests
{
	/// <summary>
	/// A new player through the intro and the loading panel (sent as that panel would) to the story-run popup.
	/// </summary>
	private static void ToStoryRunPopup()
	{
		TestGame.NewPlayer();
		// The frame after the intro's animation event lets the state move to TUTORIAL_LOAD before
		// the loading messages go out; close must precede open, as the walkthrough test checks the
		// state after each.
		Host.Find<IntroAnimationPanel>().AnimEvent_OnIntroAnimationFinished();
		Host.Frame();
		TestGame.Send(AppMessages.LOADING_CLOSE_FINISHED);
		TestGame.Send(AppMessages.LOADING_OPEN_FINISHED);
	}

	private static void PressTopPopUp(bool a_firstButton)
	{
		// Throws if no popup is open, since TopPopUp is used without a check; true presses the
		// popup's first button, false its second.
		PopUpConfig t_popUp = PopUpManager.Instance.TopPopUp;
		PopUpManager.Instance.PressButton(t_popUp, a_firstButton ? t_popUp.m_firstButton : t_popUp.m_secondButton);
	}

	private static void CrossFinishLine()
	{
		// A fresh vehicle tagged Player and a fresh FinishLine are built on each call, and the
		// trigger message is delivered to the finish line as a physics contact would.
		GameObject t_vehicle = new GameObject("vehicle");
		t_vehicle.tag = "Player";
		Host.SendMessage(new GameObject("finish").AddComponent<FinishLine>(), "OnTriggerEnter2D", t_vehicle.AddComponent<Collider2D>());
	}

	private static string ShownTip()
	{
		TutorialTipsPanel t_panel = Host.Find<TutorialTipsPanel>();
		// The loop condition stops at once when the panel object is inactive, so a hidden panel
		// yields null; otherwise the name of the first active child is the shown tip.
		for (int i = 0; t_panel.gameObject.activeSelf && i < t_panel.transform.childCount; i++)
		{
			if (t_panel.transform.GetChild(i).gameObject.activeSelf)
			{
				return t_panel.transform.GetChild(i).gameObject.name;
			}
		}
		return null;
	}

	[Fact]
	public void NewPlayerPlaysTheStoryRunAndTheNextBootOpensOnTheBoard()
	{
		TestGame.NewPlayer();
		List<object[]> t_loading = TestGame.Record("SHOW_LOADING_PANEL");
		IntroAnimationPanel t_intro = Host.Find<IntroAnimationPanel>();
		Assert.Equal(GameState.TUTORIAL_INTRO, TestGame.State);
		Assert.True(t_intro.gameObject.activeSelf);

		t_intro.AnimEvent_OnIntroAnimationFinished();
		Host.Frame();
		Assert.Equal(GameState.TUTORIAL_LOAD, TestGame.State);
		Assert.False(t_intro.gameObject.activeSelf);
		// The first recorded SHOW_LOADING_PANEL carries true as its first argument.
		Assert.Equal(true, t_loading[0][0]);

		TestGame.Send(AppMessages.LOADING_CLOSE_FINISHED);
		Assert.Equal(GameState.TUTORIAL_READY, TestGame.State);
		// Loading close sets up the tutorial run: work order 0 is active and the generated map
		// holds a finish line.
		Assert.Equal(0, Host.Find<GamePlayManager>().GetActiveWorkOrder().ID);
		Assert.NotNull(Host.Find<MapGenerator>().gameObject.GetComponentInChildren<FinishLine>());

		TestGame.Send(AppMessages.LOADING_OPEN_FINISHED);
		Assert.Equal(GameState.TUTORIAL_START, TestGame.State);
		Assert.Equal(PopupDressingType.TUTORIAL_STORY_RUN_POPUP, PopUpManager.Instance.TopPopUp.m_dressingType);

		PressTopPopUp(false);
		Assert.Equal(GameState.TUTORIAL_PLAY, TestGame.State);
		Assert.Null(PopUpManager.Instance.TopPopUp);

		// The state reaches TUTORIAL_COMPLETE only after two crossings here; two simulated seconds
		// then carry it on to the outro.
		CrossFinishLine();
		CrossFinishLine();
		Assert.Equal(GameState.TUTORIAL_COMPLETE, TestGame.State);
		Host.Run(2f);
		Assert.Equal(GameState.TUTORIAL_OUTRO, TestGame.State);
		OutroAnimationPanel t_outro = Host.Find<OutroAnimationPanel>();
		Assert.True(t_outro.gameObject.activeSelf);

		t_outro.AnimEvent_OnOutroAnimationFinished();
		Host.Frame();
		Assert.Equal(GameState.MENU_WORKORDER_SELECT, TestGame.State);
		Assert.False(t_outro.gameObject.activeSelf);

		// After the outro the story run is stored as complete, so a restart skips the tutorial and
		// opens on the board.
		TestGame.Restart();
		Assert.Equal(GameState.MENU_WORKORDER_SELECT, TestGame.State);
		Assert.True(Host.Find<TutorialManager>().IsComplete(TutorialStep.STORY_RUN));
	}

	[Fact]
	public void EachBoardTipShowsOnlyWhileItsStepIsNotComplete()
	{
		TestGame.NewPlayer();
		Host.Find<TutorialManager>().SetComplete(TutorialStep.STORY_RUN);
		TestGame.Restart();
		Assert.Equal(PopupDressingType.TUTORIAL_ORDER_BOARD_TIP, PopUpManager.Instance.TopPopUp.m_dressingType);
		// While the board-tip popup is open the tip panel shows nothing; dismissing it with the
		// second button reveals the delivery tip.
		Assert.Null(ShownTip());

		PressTopPopUp(false);
		Assert.Equal("m_orderDeliveryTip", ShownTip());

		TestGame.Restart();
		// The popup does not return on later boots, but the delivery tip keeps showing until a run
		// completes a work order.
		Assert.Null(PopUpManager.Instance.TopPopUp);
		Assert.Equal("m_orderDeliveryTip", ShownTip());

		// A run that completes an ordinary order moves on to the special-order tip; one that
		// completes a special order clears the tips and hides the panel.
		Host.Find<TutorialManager>().WorkOrderCompletedViaRun(false);
		TestGame.Restart();
		Assert.Equal("m_orderSpecialTip", ShownTip());

		Host.Find<TutorialManager>().WorkOrderCompletedViaRun(true);
		TestGame.Restart();
		Assert.Null(ShownTip());

		TutorialTipsPanel t_panel = Host.Find<TutorialTipsPanel>();
		Assert.False(t_panel.gameObject.activeSelf);
		// With the mediator and the panel both destroyed, a later SHOW_TUTORIAL_TIP must leave the
		// panel inactive.
		Object.Destroy(Host.Find<TutorialTipsMediator>().gameObject);
		Object.Destroy(t_panel.gameObject);
		Host.Frame();
		TestGame.Send("SHOW_TUTORIAL_TIP", TutorialTip.ORDER_DELIVERY);
		Assert.False(t_panel.gameObject.activeSelf);
	}

	[Fact]
	public void BackKeyPausesTheIntroAndPausesAndResumesTheStoryRun()
	{
		TestGame.NewPlayer();
		Animator t_introAnimator = Host.Find<IntroAnimationPanel>().gameObject.GetComponentInChildren<Animator>();
		// Back during the intro halts the intro animator and opens the quit popup; its first
		// button dismisses it, restarts the animator and keeps the intro state.
		GCBackButtonMessenger.BackButtonPressed();
		Assert.False(t_introAnimator.enabled);
		Assert.Equal("Popup/QuitAppTitle", PopUpManager.Instance.TopPopUp.TitleText);
		PressTopPopUp(true);
		Assert.True(t_introAnimator.enabled);
		Assert.Equal(GameState.TUTORIAL_INTRO, TestGame.State);

		ToStoryRunPopup();
		PressTopPopUp(false);
		List<object[]> t_shown = TestGame.Record("SHOW_PAUSE_PANEL");
		List<object[]> t_hidden = TestGame.Record("HIDE_PAUSE_PANEL");
		GCBackButtonMessenger.BackButtonPressed();
		Assert.Equal(GameState.GAME_PAUSE, TestGame.State);
		// In the tutorial the pause panel is shown with true as its argument and obstacles are
		// disabled; a second back resumes TUTORIAL_PLAY and re-enables them.
		Assert.Equal(true, Assert.Single(t_shown)[0]);
		Assert.False(Host.Find<Obstacle>().enabled);
		GCBackButtonMessenger.BackButtonPressed();
		Assert.Equal(GameState.TUTORIAL_PLAY, TestGame.State);
		Assert.Single(t_hidden);
		Assert.True(Host.Find<Obstacle>().enabled);
	}

	[Fact]
	public void BackKeyQuitsOnTheBoardAndPausesAndResumesARun()
	{
		TestGame.NewPlayer();
		Host.Find<TutorialManager>().SetComplete(TutorialStep.STORY_RUN);
		TestGame.Restart();
		PressTopPopUp(false);
		GCBackButtonMessenger.BackButtonPressed();
		Assert.Equal("Popup/QuitAppTitle", PopUpManager.Instance.TopPopUp.TitleText);
		PressTopPopUp(true);

		TestGame.Send(AppMessages.ON_PLAY_RUN_PRESSED, 0);
		TestGame.Send(AppMessages.LOADING_CLOSE_FINISHED);
		TestGame.Send(AppMessages.LOADING_OPEN_FINISHED);
		// After both loading messages, 3.5 simulated seconds bring the run from the board into
		// GAME_PLAY.
		Host.Run(3.5f);
		Assert.Equal(GameState.GAME_PLAY, TestGame.State);
		List<object[]> t_shown = TestGame.Record("SHOW_PAUSE_PANEL");
		List<object[]> t_hidden = TestGame.Record("HIDE_PAUSE_PANEL");
		GCBackButtonMessenger.BackButtonPressed();
		Assert.Equal(GameState.GAME_PAUSE, TestGame.State);
		// Outside the tutorial the pause panel's argument is false.
		Assert.Equal(false, Assert.Single(t_shown)[0]);
		GCBackButtonMessenger.BackButtonPressed();
		Assert.Equal(GameState.GAME_PLAY, TestGame.State);
		Assert.Single(t_hidden);
	}

	[Fact]
	public void ResumingTheAppDuringARunLandsOnThePauseScreen()
	{
		ToStoryRunPopup();
		PressTopPopUp(false);
		List<object[]> t_shown = TestGame.Record("SHOW_PAUSE_PANEL");
		GameplayCoordinator t_coordinator = Host.Find<GameplayCoordinator>();

		// Pausing the app alone leaves the run playing; only the resume moves it to GAME_PAUSE and
		// shows the pause panel, once.
		Host.SendMessage(t_coordinator, "OnApplicationPause", true);
		Assert.Equal(GameState.TUTORIAL_PLAY, TestGame.State);
		Host.SendMessage(t_coordinator, "OnApplicationPause", false);
		Assert.Equal(GameState.GAME_PAUSE, TestGame.State);
		Assert.Single(t_shown);
	}

	[Fact]
	public void OpenPopUpsHoldTheBackKeyInPriorityOrderAndQuitPopUpsDoNotStack()
	{
		ToStoryRunPopup();
		// While the story-run popup is open the back key leaves TUTORIAL_START unchanged.
		GCBackButtonMessenger.BackButtonPressed();
		Assert.Equal(GameState.TUTORIAL_START, TestGame.State);
		// An alert opened above the story-run popup becomes the top one; pressing its first button
		// uncovers the story-run popup again.
		Host.Find<PopupConfiguration>().AlertPopup("alert", "", "a", "b", null, null);
		Assert.Equal("alert", PopUpManager.Instance.TopPopUp.TitleText);
		PressTopPopUp(true);
		Assert.Equal(PopupDressingType.TUTORIAL_STORY_RUN_POPUP, PopUpManager.Instance.TopPopUp.m_dressingType);

		TestGame.NewPlayer();
		GCBackButtonMessenger.BackButtonPressed();
		PopUpConfig t_quit = PopUpManager.Instance.TopPopUp;
		// A second back while the quit popup is open adds no second quit popup: after one press
		// closes it nothing is on top, and a later back opens a new one.
		GCBackButtonMessenger.BackButtonPressed();
		PopUpManager.Instance.PressButton(t_quit, t_quit.m_firstButton);
		Assert.Null(PopUpManager.Instance.TopPopUp);
		GCBackButtonMessenger.BackButtonPressed();
		Assert.Equal("Popup/QuitAppTitle", PopUpManager.Instance.TopPopUp.TitleText);
	}
}
