using PriraRen.Skeleton.Unity.MessageService;
using PriraRen.Skeleton.Unity.Dependency;
using PriraRen.Skeleton.Dependency;
using PriraRen.Skeleton.Unity.Dependency;
using PriraRen.Skeleton.Unity.MessageService;

public class GamePlayStateCommand : AbstractCommand
{
    private RunTimer m_runTimer;

    public GamePlayStateCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_runTimer = m_dependancyContainer.Get<RunTimer>();
    }

    /// <summary>
    /// Calls Begin but not Reset. Setting the duration and resetting the timer happen in the
    /// countdown state.
    /// </summary>
    protected override void Execute(object[] a_data)
    {
        m_messageService.Send("SHOW_PAUSE");
        m_runTimer.Begin();

        AnalyticsHelper.Instance.UpdateScreen(AnalyticsHelper.ScreenName.GAMEPLAY);
    }
}
