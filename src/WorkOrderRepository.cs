using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The work orders, and which one the tutorial run plays.
/// </summary>
public class WorkOrderRepository : ScriptableObject
{
	[SerializeField]
	private List<WorkOrderData> m_workOrders = new List<WorkOrderData>();

	[SerializeField]
	private int m_tutorialWorkOrderID;

	/// <summary>
	/// Null when no work order has the id.
	/// </summary>
	public WorkOrderData GetOrderByID(int a_id)
	{
		return this.m_workOrders.Find((WorkOrderData t_order) => t_order.ID == a_id);
	}

	public WorkOrderData GetTutorialWorkOrder()
	{
		return this.GetOrderByID(this.m_tutorialWorkOrderID);
	}

	/// <summary>
	/// The work orders of the order board: every one but the tutorial's.
	/// </summary>
	public List<WorkOrderData> GetBoardWorkOrders()
	{
		return this.m_workOrders.FindAll((WorkOrderData t_order) => t_order.ID != this.m_tutorialWorkOrderID);
	}
}
