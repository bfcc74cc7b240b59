/*
 * Starts or resumes a run. It shows the pause control, begins the run timer, unpauses the booster
 * launcher and records the gameplay screen with analytics. Its timer and launcher calls undo the
 * ones made in GamePauseStateCommand.
 */
using PriraRen.Skeleton.Unity.MessageService;
using PriraRen.Skeleton.Unity.Dependency;
using PriraRen.Skeleton.Dependency;

public class GamePlayStateCommand : AbstractCommand
{
    private RunTimer m_runTimer;
    private BoosterLauncher m_boosterLauncher;

    public GamePlayStateCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_runTimer = m_dependancyContainer.Get<RunTimer>();
        m_boosterLauncher = m_dependancyContainer.Get<BoosterLauncher>();
    }

    protected override void Execute(object[] a_data)
    {
        m_messageService.Send("SHOW_PAUSE");
        m_runTimer.Begin();
        m_boosterLauncher.SetPaused(false);

        AnalyticsHelper.Instance.UpdateScreen(AnalyticsHelper.ScreenName.GAMEPLAY);
    }
}
