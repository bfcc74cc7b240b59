/*
 * Built by GameSceneInstaller with five dependencies taken from the container. On each
 * WORKORDER_SELECT_STATE message it builds slots for the player's current level and forwards them
 * together with the message's two values.
 */
using System.Collections.Generic;

/// <summary>
/// Shows the work order board: generates its slots and sends SHOW_WORKORDERS with them and the two flags of
/// WORKORDER_SELECT_STATE.
/// </summary>
public class WorkOrderSelectStateCommand : AbstractCommand
{
	private OrderBoardManager m_orderBoardManager;
	private StackManager m_stackManager;
	private LevelupRewardData m_levelupRewardData;
	private LocalisationData m_localisationData;
	private GamePlayerService m_gamePlayerService;

	public WorkOrderSelectStateCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
	{
		m_orderBoardManager = a_dependancyContainer.Get<OrderBoardManager>();
		m_stackManager = a_dependancyContainer.Get<StackManager>();
		m_levelupRewardData = a_dependancyContainer.Get<LevelupRewardData>();
		m_localisationData = a_dependancyContainer.Get<LocalisationData>();
		m_gamePlayerService = a_dependancyContainer.Get<GamePlayerService>();
	}

	protected override void Execute(object[] a_data)
	{
		List<ISlotable> t_slots = m_orderBoardManager.GenerateOrderBoardSlotItems(m_gamePlayerService.GetPlayerLevel(), m_stackManager,
			m_levelupRewardData, m_localisationData);

		// The first two data values are passed on untouched and unread, so a message with fewer
		// than two throws IndexOutOfRangeException.
		m_messageService.Send("SHOW_WORKORDERS", t_slots, a_data[0], a_data[1]);
	}
}
