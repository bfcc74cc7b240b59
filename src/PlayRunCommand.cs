/*
 * Starts a run for the work order in the board slot whose index is in a_data[0]: the order is
 * looked up by ID, may be swapped for an override order, becomes the active work order and is
 * logged. The state then moves to the booster machine menu if the player's level has it available,
 * or straight to LOAD otherwise.
 */
using UnityEngine;

public class PlayRunCommand : AbstractCommand
{
    private CosmeticsManager m_cosmeticsManager;
    private GameConfigService m_gameConfigService;
    private GameStateMachine m_gameStateMachine;

    private WorkOrderUIDataItem m_workOrderUiItem;

    private GamePlayManager m_gamePlayManager;

    private WorkOrderRepository m_workOrderRepository;
    private LevelupRewardData m_levelupRewardData;
	private GamePlayerService m_gamePlayerService;
	private OrderBoardManager m_orderBoardManager;

	public PlayRunCommand (string a_targetMessage, DependencyContainer a_dependancyContainer) : base (a_targetMessage, a_dependancyContainer)
	{
		m_cosmeticsManager = m_dependancyContainer.Get<CosmeticsManager>();
        m_gameConfigService = m_dependancyContainer.Get<GameConfigService>();
        m_gameStateMachine = m_dependancyContainer.Get<GameStateMachine>();
        
        m_gamePlayManager = m_dependancyContainer.Get<GamePlayManager>();
        m_workOrderRepository = m_dependancyContainer.Get<WorkOrderRepository>();
        m_levelupRewardData = m_dependancyContainer.Get<LevelupRewardData>();
        m_gamePlayerService = m_dependancyContainer.Get<GamePlayerService>();
		m_orderBoardManager = a_dependancyContainer.Get<OrderBoardManager>();
	}

	override protected void Execute (object[] a_data)
	{
		int index = (int)a_data[0];

		m_workOrderUiItem = (WorkOrderUIDataItem)m_orderBoardManager.GetSlotItemByIndex(index);

        WorkOrderData selectedData = m_workOrderRepository.GetOrderByID(m_workOrderUiItem.WorkOrderID);
        
		// An override of 0 or more is tried as an order ID; for example 7 replaces the slot's
		// order only if order 7 exists, while any negative value keeps the slot's order.
		if (SROptions.Current.WorkOrderOverride >= 0)
		{
			var tempData = m_workOrderRepository.GetOrderByID (SROptions.Current.WorkOrderOverride);
			if(tempData != null)
			{
				selectedData = tempData;
			}
		}

        m_gamePlayManager.SetActiveWorkOrder(selectedData);
		// The special package flag comes from the slot item even when the override replaced the
		// order data.
		AnalyticsHelper.Instance.LogWorkOrderInteraction(selectedData, m_cosmeticsManager, InteractionType.PLAY, m_workOrderUiItem.HasSpecialPackage);
		//reset state of the player actions
		AnalyticsHelper.IsRewardedAdWatched = false;

		int playerLevel = m_gamePlayerService.GetPlayerLevel ();
		if (m_levelupRewardData.IsBoosterMachineAvalable (playerLevel)) 
		{
			//state to handle the menu 
			m_gameStateMachine.ChangeState (GameState.MENU_BOOSTER_MACHINE);
		} 
		else 
		{
			m_gameStateMachine.ChangeState (GameState.LOAD);
		}
	}
}
