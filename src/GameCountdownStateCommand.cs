/*
 * Prepares a run for its start countdown. It sets the run timer's length from the game-play time
 * limit and resets the timer. It shows the active boosters on the HUD and swaps the booster
 * machine panel and top container for the HUD panel. Last, it starts the countdown timer.
 */
using PriraRen.Skeleton.Unity.MessageService;
using PriraRen.Skeleton.Unity.Dependency;
using PriraRen.Skeleton.Dependency;
using System.Collections.Generic;

public class GameCountdownStateCommand : AbstractCommand
{
    private BoosterManager m_boosterManager;
    private RunTimer m_runTimer;
    private CountdownTimer m_countdownTimer;
    private GameConfigService m_gameConfigService;
    private EngineRpmSound m_engineRpmSound;
    private GamePlayManager m_gamePlayManager;
    private TransactionManager m_transactionManager;
    /// <summary>
    /// Reassigned from the booster manager on every Execute, so it holds the boosters active for
    /// the current run.
    /// </summary>
    private List<BoosterUIDataItem> m_activeBoosters;

    public GameCountdownStateCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_boosterManager = m_dependancyContainer.Get<BoosterManager>();
        m_runTimer = m_dependancyContainer.Get<RunTimer>();
        m_countdownTimer = m_dependancyContainer.Get<CountdownTimer>();
        m_gameConfigService = m_dependancyContainer.Get<GameConfigService>();
        m_engineRpmSound = m_dependancyContainer.Get<EngineRpmSound>();
        m_gamePlayManager = m_dependancyContainer.Get<GamePlayManager>();
        m_transactionManager = m_dependancyContainer.Get<TransactionManager>();
    }

    float m_extraTime;
    protected override void Execute(object[] a_data)
    {
        SetRunTimer();

        m_activeBoosters = m_boosterManager.GetActiveBoosterUIItems();

        m_messageService.Send("SHOW_HUD_BOOSTERS", m_activeBoosters);
        m_messageService.Send("HIDE_BOOSTER_MACHINE_PANEL");
        m_messageService.Send("HIDE_TOP_CONTAINER");
        m_messageService.Send("SHOW_HUD_PANEL", m_runTimer, m_countdownTimer, m_boosterManager, m_engineRpmSound);
        
        // The countdown starts last, after the run timer is reset and the HUD panel has been sent
        // both timers.
        m_countdownTimer.Begin();
    }
    
    private void SetRunTimer()
    {
        m_runTimer.DurationSeconds = m_gamePlayManager.GetTimeLimit();
        m_runTimer.Reset();
    }
}
