/*
 * Closes a finished delivery run. It pauses the run timer, copies the run's package results from
 * the stack and lost-package managers onto GamePlayManager, and passes the delivered count to the
 * special event. It then pays the coin reward for the active work order, deactivates boosters,
 * marks the work order complete, adds to the lifetime delivery total and saves. Last, it triggers
 * the HUD animation. PackagesDeliveredAmount is assigned once and then read by the event update,
 * the reward and the saved total, so it must be set before those calls.
 */
using PriraRen.Skeleton.Unity.MessageService;
using PriraRen.Skeleton.Unity.Dependency;
using PriraRen.Skeleton.Dependency;

public class GameCompleteStateCommand : AbstractCommand
{
    private RunTimer m_runTimer;
    private TutorialManager m_tutorialManager;
    private GamePlayManager m_gamePlayManager;
    private LostPackageManager m_lostBoxManager;
    private StackManager m_stackManager;
    private TransactionManager m_transactionManager;
    private BoosterManager m_boosterManager;
    private OrderBoardManager m_orderBoardManager;
    private LostPackageManager m_lostPackageManager;
    private GamePlayerService m_gamePlayerService;
    private SpecialEventManager m_holidayEventManager;

    public GameCompleteStateCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_runTimer = m_dependancyContainer.Get<RunTimer>();
        m_tutorialManager = m_dependancyContainer.Get<TutorialManager>();
        m_gamePlayManager = m_dependancyContainer.Get<GamePlayManager>();
        m_lostBoxManager = m_dependancyContainer.Get<LostPackageManager>();
        m_stackManager = m_dependancyContainer.Get<StackManager>();
        m_boosterManager = m_dependancyContainer.Get<BoosterManager>();
        m_transactionManager = m_dependancyContainer.Get<TransactionManager>();
        m_orderBoardManager = m_dependancyContainer.Get<OrderBoardManager>();
        m_lostPackageManager = m_dependancyContainer.Get<LostPackageManager>();
        m_gamePlayerService = m_dependancyContainer.Get<GamePlayerService>();

        m_holidayEventManager = a_dependancyContainer.Get<SpecialEventManager>();
    }

    protected override void Execute(object[] a_data)
    {
        m_tutorialManager.IsRetryFromTutorial = false;
        m_runTimer.Pause();

        m_gamePlayManager.IsLostPackageFound = m_lostBoxManager.HasLostBox();
        m_gamePlayManager.HasSpecialPackage = m_stackManager.HasSpecialPackage;
        m_gamePlayManager.IsSpecialPackageDelivered = m_stackManager.StillHasSpecialPackage();

        m_gamePlayManager.PackagesDeliveredAmount = m_stackManager.GetDeliveredPackageCount();

        m_holidayEventManager.UpdateChallengeProgress(m_gamePlayManager.PackagesDeliveredAmount);
        m_holidayEventManager.BoxesFromRunWereAdded();

        m_gamePlayManager.CoinsEarnedAmount = ProcessGoldReward(m_gamePlayManager.PackagesDeliveredAmount);

        m_boosterManager.SetBoostersInactive();
        m_orderBoardManager.SetWorkOrderCompleteAfterGameFinished();

        // Only players above level 1 get the work order switched to a timer.
        if (m_gamePlayerService.GetPlayerLevel() > 1)
        {
            m_messageService.Send("SET_WORK_ORDER_TO_TIMER");
        }

        ProcessPackages();

        bool show = true;
        m_messageService.Send("SHOW_HIDE_HUD_ANIMATION", show);
    }

    private void ProcessPackages()
    {
        m_lostPackageManager.ProcessDelivered();

        // The run's delivered count is added to the lifetime total. Save then persists the player
        // data with that change included.
        m_gamePlayerService.Data.TotalPackagesDelivered += m_gamePlayManager.PackagesDeliveredAmount;
        m_gamePlayerService.Save();
    }

    private int ProcessGoldReward(int a_packageCount)
    {
        // The active work order is used without a null check, so one must exist when a run
        // completes.
        WorkOrderData activeWorkOrder = m_gamePlayManager.GetActiveWorkOrder();

        // The coin reward is the base reward plus one tip per delivered package. With CoinReward
        // 100, CoinTip 5 and 12 packages, the reward is 100 + 12 * 5 = 160 coins. That amount is
        // credited through the transaction manager and returned for CoinsEarnedAmount.
        int coinReward = activeWorkOrder.CoinReward + (a_packageCount * activeWorkOrder.CoinTip);

        m_transactionManager.PurchaseGoldItem(coinReward);

        return coinReward;
    }
}
