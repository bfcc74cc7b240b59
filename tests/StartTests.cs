/*
 * Boot tests that drive the game through TestGame and Host. A fresh player must finish the manager
 * boot sequence and land in the tutorial intro. A player whose story run is complete must boot
 * straight to the work-order board. The back key must return to the board only while the top bar's
 * back is in its HOME state.
 */
using System.Collections.Generic;
using DalmeTor.StartUp;
using StandInHost;
using Xunit;

public class StartTests
{
	[Fact]
	public void NewPlayerBootsIntoTheTutorialIntro()
	{
		TestGame.NewPlayer();

		Assert.True(Host.Find<GCManagersBootSequencer>().AllCompleted);
		Assert.True(GCStartUpManager.Instance.StartupFinished);
		Assert.Equal(GameState.TUTORIAL_INTRO, TestGame.State);
	}

	[Fact]
	public void PlayerPastTheStoryRunStartsOnTheWorkOrderBoard()
	{
		TestGame.NewPlayer();
		Host.Find<TutorialManager>().SetComplete(TutorialStep.STORY_RUN);
		// Recorders are set up before Restart so they catch the messages the boot itself sends;
		// each list gains one argument array per message sent.
		List<object[]> t_menu = TestGame.Record("MENU_SELECT_STATE");
		List<object[]> t_board = TestGame.Record("WORKORDER_SELECT_STATE");
		List<object[]> t_social = TestGame.Record(AppMessages.DETERMINE_SOCIAL_ENGAGEMENT_BUTTON);
		List<object[]> t_event = TestGame.Record(AppMessages.SPECIAL_EVENT_WORK_ORDER_CHECKS);

		TestGame.Restart();

		Assert.Equal(GameState.MENU_WORKORDER_SELECT, TestGame.State);
		Assert.Single(t_menu);
		// The board-state message must arrive exactly once, carrying the arguments true then
		// false.
		Assert.Equal(new object[] { true, false }, Assert.Single(t_board));
		Assert.Single(t_social);
		Assert.Single(t_event);
	}

	[Fact]
	public void BackPressedReturnsToTheBoardOnlyWhileTheTopBarBackIsActive()
	{
		TestGame.NewPlayer();
		Host.Find<TutorialManager>().SetComplete(TutorialStep.STORY_RUN);
		TestGame.Restart();
		GameStateMachine t_states = Host.Find<GameStateMachine>();
		t_states.ChangeState(GameState.MENU_SHOP);
		// With the top bar in its SETTINGS back state the key leaves the shop in place; only HOME
		// returns to the board, and once the top bar is hidden the key is ignored.
		TestGame.Send("SET_TOP_CONTAINER", SettingsBackState.SETTINGS, ComponentState.ON, ComponentState.ON);
		TestGame.Send("ON_BACK_PRESSED");
		Assert.Equal(GameState.MENU_SHOP, TestGame.State);

		TestGame.Send("SET_TOP_CONTAINER", SettingsBackState.HOME, ComponentState.ON, ComponentState.ON);
		TestGame.Send("ON_BACK_PRESSED");
		Assert.Equal(GameState.MENU_WORKORDER_SELECT, TestGame.State);

		t_states.ChangeState(GameState.MENU_SHOP);
		TestGame.Send("HIDE_TOP_CONTAINER");
		TestGame.Send("ON_BACK_PRESSED");
		Assert.Equal(GameState.MENU_SHOP, TestGame.State);
	}
}
