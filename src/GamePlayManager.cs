using UnityEngine;

/// <summary>
/// State of the current run: its work order, time limit, delivered packages and fail triggers.
/// </summary>
public class GamePlayManager : MonoBehaviour
{
	private WorkOrderData m_activeWorkOrder;

	public bool IsGameOverTriggered { get; private set; }
	public bool IsLostPackageFound { get; set; }
	public bool HasSpecialPackage { get; set; }
	public bool IsSpecialPackageDelivered { get; set; }
	public int PackagesDeliveredAmount { get; set; }
	public int CoinsEarnedAmount { get; set; }

	public WorkOrderData GetActiveWorkOrder()
	{
		return m_activeWorkOrder;
	}

	public void SetActiveWorkOrder(WorkOrderData a_workOrder)
	{
		m_activeWorkOrder = a_workOrder;
	}

	/// <summary>
	/// Seconds the run lasts.
	/// </summary>
	public float GetTimeLimit()
	{
		return 0f;
	}

	public void Reset()
	{
	}

	public void RoofRackHitGround()
	{
	}

	public void LastPackageLost()
	{
	}

	public void FailZoneEntered()
	{
	}
}
