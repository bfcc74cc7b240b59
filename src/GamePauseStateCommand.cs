/*
 * Pauses a run. It stops the run timer and the booster launcher, shows the pause panel with a flag
 * for whether this is a retry from the tutorial, and records the pause screen with analytics.
 * GamePlayStateCommand undoes the timer and launcher steps.
 */
using PriraRen.Skeleton.Unity.MessageService;
using PriraRen.Skeleton.Unity.Dependency;
using PriraRen.Skeleton.Dependency;

public class GamePauseStateCommand : AbstractCommand
{
    private RunTimer m_runTimer;
    private TutorialManager m_tutorialManager;
    private BoosterLauncher m_boosterLauncher;

    public GamePauseStateCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_runTimer = m_dependancyContainer.Get<RunTimer>();
        m_tutorialManager = m_dependancyContainer.Get<TutorialManager>();
        m_boosterLauncher = a_dependancyContainer.Get<BoosterLauncher>();
    }

    protected override void Execute(object[] a_data)
    {
        m_runTimer.Pause();
        m_boosterLauncher.SetPaused(true);

        m_messageService.Send("SHOW_PAUSE_PANEL", m_tutorialManager.IsRetryFromTutorial);

        AnalyticsHelper.Instance.UpdateScreen(AnalyticsHelper.ScreenName.PAUSE);
    }
}
