using UnityEngine;

/// <summary>
/// State of the current run: its work order, time limit, delivered packages and fail triggers. A fail trigger, or the
/// run timer running out, ends the run in GAME_FAIL unless the run is already over.
/// </summary>
public class GamePlayManager : MonoBehaviour
{
	[SerializeField]
	private GameStateMachine m_gameStateMachine;

	[SerializeField]
	private RunTimer m_runTimer;

	private WorkOrderData m_activeWorkOrder;

	public bool IsGameOverTriggered { get; private set; }
	public bool IsLostPackageFound { get; set; }
	public bool HasSpecialPackage { get; set; }
	public bool IsSpecialPackageDelivered { get; set; }
	public int PackagesDeliveredAmount { get; set; }
	public int CoinsEarnedAmount { get; set; }

	private void OnEnable()
	{
		m_gameStateMachine.StateChange += StateChangeHandler;
		m_runTimer.TimeUp += EndRun;
	}

	private void OnDisable()
	{
		m_gameStateMachine.StateChange -= StateChangeHandler;
		m_runTimer.TimeUp -= EndRun;
	}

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
		return m_activeWorkOrder.TimeLimitSeconds;
	}

	/// <summary>
	/// A new run: nothing counted yet and not over.
	/// </summary>
	public void Reset()
	{
		IsGameOverTriggered = false;
		IsLostPackageFound = false;
		HasSpecialPackage = false;
		IsSpecialPackageDelivered = false;
		PackagesDeliveredAmount = 0;
		CoinsEarnedAmount = 0;
	}

	public void RoofRackHitGround()
	{
		EndRun();
	}

	public void LastPackageLost()
	{
		EndRun();
	}

	public void FailZoneEntered()
	{
		EndRun();
	}

	private void EndRun()
	{
		if (IsGameOverTriggered)
		{
			return;
		}

		IsGameOverTriggered = true;
		m_gameStateMachine.ChangeState(GameState.GAME_FAIL);
	}

	/// <summary>
	/// A completed run or tutorial run is over too, so the finish line crossed again changes nothing.
	/// </summary>
	private void StateChangeHandler(GameState a_state)
	{
		if (a_state == GameState.GAME_COMPLETE || a_state == GameState.TUTORIAL_COMPLETE)
		{
			IsGameOverTriggered = true;
		}
	}
}
