/*
 * Covers the social and outside hooks that messages drive: social-engagement rewards and the
 * button that offers the next unclaimed one, and settings buttons whose opened addresses are read
 * from Host.OpenedUrls. It also covers the special event challenge, reminder and slot
 * notifications, the save-conflict screen, and the once-per-second UPDATE_TIMERS broadcast.
 * EventFromNow rewrites the first configured event's dates relative to now, so
 * SPECIAL_EVENT_WORK_ORDER_CHECKS sees it as started or not yet started. Sign-in attempts are read
 * from SignInService, and button visibility from private GameObject fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using IxvoVia.DeepLinking;
using StandInHost;
using UnityEngine;
using Xunit;

/// <summary>
/// Social rewards, settings links, the special event, reminders, the save-conflict screen, the timer broadcast.
/// </summary>
public class SocialTests
{
	private static GamePlayerService Player
	{
		get { return ServiceLocator.GetService<GamePlayerService>(); }
	}

	private static void ToBoard()
	{
		TestGame.NewPlayer();
		Host.Find<TutorialManager>().SetComplete(TutorialStep.STORY_RUN);
		TestGame.Restart();
	}

	private static bool Owned(string a_itemID)
	{
		return ServiceLocator.GetService<GameConfigService>().GameItemConfig.IsItemOwned(a_itemID);
	}

	private static int Gems()
	{
		return ServiceLocator.GetService<GameConfigService>().GameItemConfig.GetNumConsumableOwned<GemConsumable>();
	}

	private static bool Shown(object a_display, string a_button)
	{
		// A wrong field name throws here. activeSelf reports the object's own flag, whatever its
		// parents' state.
		return ((GameObject)a_display.GetType().GetField(a_button, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(a_display)).activeSelf;
	}

	private static SpecialEvents EventFromNow(int a_startDays, int a_latestStartDays)
	{
		SpecialEvents t_event = Host.Find<SpecialEventsData>().specialEventsList[0];
		t_event.StartDate = DateTime.Now.AddDays(a_startDays).ToString("s");
		t_event.LatestChallengeStartDate = DateTime.Now.AddDays(a_latestStartDays).ToString("s");
		// EndDate is the latest start plus ChallengeDurationInDays; for example, a 7-day challenge
		// with a latest start 5 days out ends 12 days ahead.
		t_event.EndDate = DateTime.Now.AddDays(a_latestStartDays + t_event.ChallengeDurationInDays).ToString("s");
		return t_event;
	}

	[Fact]
	public void SocialButtonRotatesPromptsWhileUnclaimedAndActsOnceClaimed()
	{
		ToBoard();
		SocialEngagementDisplay t_display = Host.Find<SocialEngagementDisplay>();
		List<object[]> t_prompts = TestGame.Record("OPEN_SOCIAL_PROMPT_POPUP");
		Assert.True(Shown(t_display, "m_facebookConnectButton"));

		// On a fresh board the connect button shows, and one DETERMINE message replaces it with
		// the like button.
		TestGame.Send(AppMessages.DETERMINE_SOCIAL_ENGAGEMENT_BUTTON);
		Assert.True(Shown(t_display, "m_facebookLikeButton"));
		Assert.False(Shown(t_display, "m_facebookConnectButton"));
		t_display.OnFacebookLikePressed();
		// Pressing like sends one prompt popup carrying FB_LIKE and the social-button origin.
		Assert.Equal(new object[] { SocialEngagements.FB_LIKE, Origin.SOCIAL_BUTTON }, Assert.Single(t_prompts));

		foreach (SocialEngagements t_engagement in Enum.GetValues(typeof(SocialEngagements)))
		{
			TestGame.Send(AppMessages.GIVE_SOCIAL_REWARD, t_engagement);
		}
		// Once every engagement has been rewarded, none of the three buttons shows.
		Assert.False(Shown(t_display, "m_facebookConnectButton") || Shown(t_display, "m_facebookLikeButton") || Shown(t_display, "m_newsletterButton"));

		foreach (SocialEngagements t_engagement in Enum.GetValues(typeof(SocialEngagements)))
		{
			// With everything claimed, no popup opens. The messages act directly instead: one
			// sign-in attempt and two opened addresses, the like page and the newsletter.
			TestGame.Send("OPEN_SOCIAL_PROMPT_OR_NOT", t_engagement, Origin.NONE);
		}

		Assert.Single(t_prompts);
		Assert.Equal("Facebook", Assert.Single(SignInService.Attempts));
		Assert.Equal(new[] { GameConstants.URL_FB_DALMETOR, GameConstants.URL_NEWSLETTER }, Host.OpenedUrls);
	}

	[Fact]
	public void ConnectRewardGivenBeforeAnyButtonShowsTheNextOne()
	{
		TestGame.NewPlayer();

		// The connect reward, given to a new player before any button was chosen, grants its item
		// and already shows the like button.
		TestGame.Send(AppMessages.GIVE_SOCIAL_REWARD, SocialEngagements.FB_CONNECT);

		Assert.True(Owned("reward_fb_connect"));
		Assert.True(Shown(Host.Find<SocialEngagementDisplay>(), "m_facebookLikeButton"));
	}

	[Fact]
	public void LikeAndNewsletterPopTheirRewardOnReturnAndARefusedLogInGrantsNothing()
	{
		ToBoard();
		List<object[]> t_popups = TestGame.Record(AppMessages.OPEN_SOCIAL_REWARD_POPUP);
		List<object[]> t_fbChecks = TestGame.Record("CHECK_FB_CONNECT_REWARD");
		SocialEngagementManager t_manager = Host.Find<SocialEngagementManager>();
		int t_gems = Gems();

		TestGame.Send(AppMessages.ON_FACEBOOK_LIKE_BEAN_PRESSED, Origin.SOCIAL_BUTTON);
		TestGame.Send("ON_NEWSLETTER_SIGNUP", Origin.SOCIAL_BUTTON);
		Assert.Empty(t_popups);
		// No popup appears until the app regains focus. After the two focus returns, both popups
		// have appeared, like before newsletter.
		Host.SendMessage(t_manager, "OnApplicationFocus", true);
		Host.SendMessage(t_manager, "OnApplicationFocus", true);

		Assert.Equal(new[] { GameConstants.URL_FB_ELVEDOR, GameConstants.URL_NEWSLETTER }, Host.OpenedUrls);
		Assert.Equal(new[] { SocialEngagements.FB_LIKE, SocialEngagements.NEWSLETTER }, t_popups.Select((object[] t_data) => (SocialEngagements)t_data[0]));
		TestGame.Send(AppMessages.GIVE_SOCIAL_REWARD, SocialEngagements.FB_LIKE);
		TestGame.Send(AppMessages.GIVE_SOCIAL_REWARD, SocialEngagements.NEWSLETTER);

		// The login press records a sign-in attempt, but no CHECK_FB_CONNECT_REWARD follows and
		// the connect reward stays unowned.
		TestGame.Send("ON_FACEBOOK_LOGINOUT_PRESSED", Origin.SOCIAL_BUTTON);
		Assert.Equal("Facebook", SignInService.Attempts.Last());
		Assert.Empty(t_fbChecks);

		TestGame.Restart();
		Assert.True(Owned("reward_fb_like") && Owned("reward_newsletter"));
		Assert.False(Owned("reward_fb_connect"));
		// The like and newsletter rewards together add 20 gems, and the gems survive Restart.
		Assert.Equal(t_gems + 20, Gems());
	}

	[Fact]
	public void SettingsButtonsOpenTheirAddresses()
	{
		TestGame.NewPlayer();

		TestGame.Send(AppMessages.ON_PRIVACY_POLICY_PRESSED);
		TestGame.Send(AppMessages.ON_EMAIL_SUPPORT_PRESSED, Origin.NONE);
		TestGame.Send(AppMessages.ON_EMAIL_FEEDBACK_PRESSED);
		TestGame.Send(AppMessages.ON_MORE_GAMES_PRESSED);
		TestGame.Send(AppMessages.ON_FAQ_PRESSED);
		TestGame.Send("ON_NEWSLETTER_SIGNUP", Origin.NONE);
		TestGame.Send(AppMessages.ON_TWITTER_PRESSED, Origin.NONE);
		TestGame.Send("ON_FACEBOOK_LIKE_DALMETOR", Origin.NONE);
		TestGame.Send(AppMessages.ON_FACEBOOK_LIKE_BEAN_PRESSED, Origin.NONE);
		TestGame.Send(AppMessages.ON_GOOGLE_LOGINOUT_PRESSED);

		// The addresses appear in the order of the presses. The final login press opens no address
		// and records one sign-in attempt.
		Assert.Equal(new[] { "https://example.com/privacy", "mailto:support@example.com", "mailto:feedback@example.com",
			"https://example.com/games", "https://example.com/faq", "https://example.com/newsletter", GameConstants.URL_TWITTER_DALMETOR,
			GameConstants.URL_FB_DALMETOR, GameConstants.URL_FB_ELVEDOR }, Host.OpenedUrls);
		Assert.Equal("Google", Assert.Single(SignInService.Attempts));
	}

	[Fact]
	public void SpecialEventStartsInItsDatesCountsRunBoxesAndClaimsItsBox()
	{
		ToBoard();
		// The first check, at level 1, leaves the challenge inactive even though the event began
		// two days ago. At level 2, a start set for tomorrow also leaves it inactive.
		SpecialEvents t_event = EventFromNow(-2, 5);
		t_event.ChallengeRequirements = 3;
		TestGame.Send(AppMessages.SPECIAL_EVENT_WORK_ORDER_CHECKS);
		Assert.False(Player.Data.ChallengeActive);
		Player.SetPlayerLevel(2);
		EventFromNow(1, 5);
		TestGame.Send(AppMessages.SPECIAL_EVENT_WORK_ORDER_CHECKS);
		Assert.False(Player.Data.ChallengeActive);

		EventFromNow(-2, 5);
		// Level 2 with a started event activates the challenge, and it is still active with
		// progress 0 after Restart.
		TestGame.Send(AppMessages.SPECIAL_EVENT_WORK_ORDER_CHECKS);
		Assert.True(Player.Data.ChallengeActive);
		TestGame.Restart();
		Assert.True(Player.Data.ChallengeActive);
		Assert.Equal(0, Player.Data.ChallengeProgress);

		TestGame.Send(AppMessages.ON_PLAY_RUN_PRESSED, 0);
		TestGame.Send(AppMessages.LOADING_CLOSE_FINISHED);
		TestGame.Send(AppMessages.LOADING_OPEN_FINISHED);
		Host.Run(3.5f);
		GameObject t_vehicle = new GameObject("vehicle");
		t_vehicle.tag = "Player";
		// A new FinishLine is used here instead of the one under the map.
		FinishLine t_finish = new GameObject("finish").AddComponent<FinishLine>();
		Collider2D t_collider = t_vehicle.AddComponent<Collider2D>();
		// FinishLine.OnRunComplete is static: the coordinators of earlier boots (never disabled by Host.Reset) hear it first.
		for (int i = 0; i < 20 && TestGame.State != GameState.GAME_COMPLETE; i++)
		{
			Host.SendMessage(t_finish, "OnTriggerEnter2D", t_collider);
		}
		Assert.Equal(GameState.GAME_COMPLETE, TestGame.State);
		Assert.True(Player.Data.ChallengeCompleted);
		// The run fills the progress to all 3 required and shows the claim button.
		Assert.Equal(3, Player.Data.ChallengeProgress);
		Assert.True(Shown(Host.Find<SpecialEventDisplay>(), "m_claimButton"));

		List<object[]> t_opened = TestGame.Record(AppMessages.ON_OPEN_LOOT_BOX_PRESSED);
		TestGame.Send("CLAIM_SPECIAL_EVENT_PRIZE");
		TestGame.Send("CLAIM_SPECIAL_EVENT_PRIZE");
		// Two claims open exactly one SPECIAL_DELIVERY box, and after Restart the challenge is
		// inactive and marked as claimed.
		Assert.Equal(new object[] { LootBoxType.SPECIAL_DELIVERY, Origin.SPECIAL_EVENT_REWARD }, Assert.Single(t_opened));
		TestGame.Restart();
		Assert.False(Player.Data.ChallengeActive);
		Assert.True(Player.Data.ChallengeRewardClaimed);
	}

	[Fact]
	public void ExpiredChallengeEndsOnTheNextTimerTickUnlessItsRewardWaits()
	{
		ToBoard();
		Player.SetPlayerLevel(2);
		EventFromNow(-2, 5);
		TestGame.Send(AppMessages.SPECIAL_EVENT_WORK_ORDER_CHECKS);
		List<object[]> t_timer = TestGame.Record(AppMessages.UPDATE_SPECIAL_EVENT_TIMER);
		TestGame.Send(AppMessages.UPDATE_TIMERS, DateTime.UtcNow);
		Assert.True(Player.Data.ChallengeActive);
		// For a challenge that has just started, the tick's timer text begins with "6D 23H".
		Assert.StartsWith("6D 23H", (string)Assert.Single(t_timer)[0]);

		// ChallengeEndTime holds a UTC file time. Setting it one second in the past lets the next
		// tick end the challenge with no reward claimed.
		Player.Data.ChallengeEndTime = DateTime.UtcNow.AddSeconds(-1).ToFileTimeUtc();
		TestGame.Send(AppMessages.UPDATE_TIMERS, DateTime.UtcNow);

		Assert.False(Player.Data.ChallengeActive);
		Assert.False(Player.Data.ChallengeRewardClaimed);

		ToBoard();
		Player.SetPlayerLevel(2);
		int t_required = EventFromNow(-2, 5).ChallengeRequirements;
		TestGame.Send(AppMessages.SPECIAL_EVENT_WORK_ORDER_CHECKS);
		// With progress at the requirement, the same expiry leaves the challenge active until the
		// box is claimed.
		Host.Find<SpecialEventManager>().UpdateChallengeProgress(t_required);
		Player.Data.ChallengeEndTime = DateTime.UtcNow.AddSeconds(-1).ToFileTimeUtc();
		TestGame.Send(AppMessages.UPDATE_TIMERS, DateTime.UtcNow);
		Assert.True(Player.Data.ChallengeActive);
		List<object[]> t_opened = TestGame.Record(AppMessages.ON_OPEN_LOOT_BOX_PRESSED);
		TestGame.Send("CLAIM_SPECIAL_EVENT_PRIZE");
		Assert.Single(t_opened);
	}

	[Fact]
	public void BootSchedulesEachReminderInAcceptableHoursAndASlotTimerItsNotification()
	{
		ToBoard();

		foreach (NotificationID t_id in Enum.GetValues(typeof(NotificationID)))
		{
			// Each NotificationID value cast to int is both its pending key and its day offset:
			// the reminder has to be due on that day or the next, at an hour from 9 to 20.
			LocalNotificationDevice.Notification t_reminder = LocalNotificationDevice.Pending[(int)t_id];
			Assert.Equal("REMINDER_TITLE", t_reminder.Title);
			Assert.InRange(t_reminder.FireTime.Hour, 9, 20);
			Assert.InRange((t_reminder.FireTime.Date - DateTime.Today).Days, (int)t_id, (int)t_id + 1);
		}
		// Across all pending notifications there are exactly three distinct bodies.
		Assert.Equal(3, LocalNotificationDevice.Pending.Values.Select((LocalNotificationDevice.Notification t_reminder) => t_reminder.Body).Distinct().Count());

		OrderBoardManager t_board = Host.Find<OrderBoardManager>();
		t_board.WorkOrderCompletedViaRun = t_board.GetSlotItemByIndex(1);
		// Putting slot 1 on its timer schedules notification 101 more than 590 s out, and a tick
		// at 600 s cancels it.
		TestGame.Send("SET_WORK_ORDER_TO_TIMER");
		Assert.Equal("Notifications/OrderReadyTitle", LocalNotificationDevice.Pending[101].Title);
		Assert.True(LocalNotificationDevice.Pending[101].FireTime > DateTime.Now.AddSeconds(590));
		TestGame.Send(AppMessages.UPDATE_TIMERS, DateTime.UtcNow.AddSeconds(600));
		Assert.False(LocalNotificationDevice.Pending.ContainsKey(101));

		DateTime t_day = DateTime.Today.AddDays(1);
		foreach ((double t_hour, double t_firesAt) in new[] { (23, 33), (3, 9), (12.5, 12.5) })
		{
			// Times outside the allowed hours are moved. 23:00 moves to 09:00 the next day (hour
			// 33), 03:00 moves to 09:00 the same day, and 12:30 stays where it is.
			new OrderBoardNotifications().StartLocalNotification("title", "body", t_day.AddHours(t_hour), "rdir=slot", 40);
			Assert.Equal(t_day.AddHours(t_firesAt), LocalNotificationDevice.Pending[40].FireTime);
		}
	}

	[Fact]
	public void PickingASaveGoesToTheBoardAndSendsItsMessages()
	{
		ToBoard();
		Host.Find<GameStateMachine>().ChangeState(GameState.MENU_SETTINGS);
		List<object[]> t_board = TestGame.Record("WORKORDER_SELECT_STATE");
		List<object[]> t_fbCheck = TestGame.Record("CHECK_FB_CONNECT_REWARD");
		List<object[]> t_restore = TestGame.Record("ON_RESTORE_PURCHASE");

		// Choosing a save returns to the board. WORKORDER_SELECT_STATE is sent twice with its two
		// booleans swapped, CHECK_FB_CONNECT_REWARD once with true, ON_RESTORE_PURCHASE once with
		// false, and the connect reward is granted.
		Host.Find<DataConflictScreenLoader>().OnSaveSelected();

		Assert.Equal(GameState.MENU_WORKORDER_SELECT, TestGame.State);
		Assert.Equal(new[] { new object[] { true, false }, new object[] { false, true } }, t_board);
		Assert.Equal(new object[] { true }, Assert.Single(t_fbCheck));
		Assert.Equal(new object[] { false }, Assert.Single(t_restore));
		Assert.True(Owned("reward_fb_connect"));
	}

	[Fact]
	public void TimerManagerSendsUpdateTimersOncePerSecond()
	{
		TestGame.NewPlayer();
		List<object[]> t_ticks = TestGame.Record(AppMessages.UPDATE_TIMERS);
		DateTime t_start = DateTime.UtcNow;

		// Real time drives the manager: 20 ms sleeps with matching 0.02 s frames over 2.5 s give 2
		// or 3 ticks, each carrying a time 0.5 to 1.5 s after the one before.
		while (DateTime.UtcNow - t_start < TimeSpan.FromSeconds(2.5))
		{
			Thread.Sleep(20);
			Host.Frame(0.02f);
		}

		Assert.InRange(t_ticks.Count, 2, 3);
		for (int i = 1; i < t_ticks.Count; i++)
		{
			Assert.InRange(((DateTime)t_ticks[i][0] - (DateTime)t_ticks[i - 1][0]).TotalSeconds, 0.5, 1.5);
		}
	}
}
