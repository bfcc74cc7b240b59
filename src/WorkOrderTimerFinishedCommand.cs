/*
 * Handles a work order timer that has run out for a slot. It asks the order board manager to
 * finish the timer and stops if that returns false. On the work order select menu, it rebuilds the
 * slots and plays the finish animation. If the finished slot is the selected one, it also
 * refreshes the right panel and resends the selection. Finally, if the selected slot no longer
 * maps to an active request, it selects the slot at the index recorded before the timer was
 * finished.
 */
using PriraRen.Skeleton.Unity.MessageService;
using PriraRen.Skeleton.Unity.Dependency;
using PriraRen.Skeleton.Dependency;
using System.Collections.Generic;

public class WorkOrderTimerFinishedCommand : AbstractCommand
{
    //dependencys
    private GameConfigService m_gameConfigService;
    private OrderBoardManager m_orderBoardManager;
    private LocalisationData m_localisationData;
    private StackManager m_stackManager;
    private GameStateMachine m_gameStateMachine;
    private LevelupRewardData m_levelupRewardData;
    private GamePlayerService m_gamePlayerService;

    public WorkOrderTimerFinishedCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_gameConfigService = a_dependancyContainer.Get<GameConfigService>();
        m_orderBoardManager = a_dependancyContainer.Get<OrderBoardManager>();
        m_localisationData = a_dependancyContainer.Get<LocalisationData>();
        m_stackManager = a_dependancyContainer.Get<StackManager>();
        m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
        m_levelupRewardData = a_dependancyContainer.Get<LevelupRewardData>();
        m_gamePlayerService = a_dependancyContainer.Get<GamePlayerService>();
    }

    protected override void Execute(object[] a_data)
    {
        int slotIndex = (int)a_data[0];
        // This index is read before FinishedWorkOrderTimer changes the board, so it reflects the
        // earlier selection. The check at the end reads it again afterwards.
        int activeSlotIndex = m_orderBoardManager.GetActiveRequestIndex(m_orderBoardManager.SelectedOrderBoardSlot);

        var orderFinishedTimer = m_orderBoardManager.FinishedWorkOrderTimer(
            slotIndex,
            m_levelupRewardData,
            m_stackManager);

        // A false result ends the command, with no GUI update or selection step.
        if (orderFinishedTimer == false)
        {
            return;
        }

        //we need to updated the GUI based on state we are in
        if (m_gameStateMachine.CurrentState == GameState.MENU_WORKORDER_SELECT)
        {
            List<ISlotable> slots = m_orderBoardManager.GenerateOrderBoardSlotItems(
                m_gamePlayerService.GetPlayerLevel(),
                m_stackManager,
                m_levelupRewardData,
                m_localisationData);

            // True only when the finished slot is the selected one: with slot 2 selected and slot
            // 2 finishing, the right panel is refreshed.
            bool refreshOrderBoardRightPanelData = activeSlotIndex == slotIndex;

            m_messageService.Send("SHOW_WORKORDERS", slots, false, false);
            m_messageService.Send("FINISHED_ORDER_BOARD_TIMER_ANIMATION", slotIndex, refreshOrderBoardRightPanelData);

            //this happens if we are currently looking at the timer for active work order, we need to update the screen
            if (refreshOrderBoardRightPanelData)
            {
             var slotSelectionData = m_orderBoardManager.GetSlotItemByIndex(activeSlotIndex);
             m_messageService.Send("UPDATE_ORDER_BOARD_RIGHT_PANEL", slotSelectionData);

             // This fetches the same index as the right-panel update, so both messages carry the
             // item for the selected slot.
             var workOrder = m_orderBoardManager.GetSlotItemByIndex(activeSlotIndex);
             m_messageService.Send("WORK_ORDER_SELECTED", workOrder);      
            }
        }

        // A negative result means the selected slot no longer matches an active request. The slot
        // at the earlier index is then selected, and that index is passed as recorded even if it
        // was negative too.
        if(m_orderBoardManager.GetActiveRequestIndex(m_orderBoardManager.SelectedOrderBoardSlot) < 0)
        {
            var selectedSlot = m_orderBoardManager.GetSlotItemByIndex(activeSlotIndex);
            m_orderBoardManager.SetSlotSelected(selectedSlot);
        }
    }
}
