using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The work order board: its slots, the selected slot, slot timers and completed orders.
/// </summary>
public class OrderBoardManager : MonoBehaviour
{
	public ISlotable SelectedOrderBoardSlot { get; private set; }
	public ISlotable WorkOrderCompletedViaRun { get; set; }

	/// <summary>
	/// Index of the slot among the active requests, or -1.
	/// </summary>
	public int GetActiveRequestIndex(ISlotable a_slot)
	{
		return -1;
	}

	public bool FinishedWorkOrderTimer(int a_slotIndex, LevelupRewardData a_levelupRewardData, StackManager a_stackManager)
	{
		return false;
	}

	public List<ISlotable> GenerateOrderBoardSlotItems(int a_playerLevel, StackManager a_stackManager, LevelupRewardData a_levelupRewardData,
		LocalisationData a_localisationData)
	{
		return new List<ISlotable>();
	}

	public ISlotable GetSlotItemByIndex(int a_index)
	{
		return null;
	}

	public void SetSlotSelected(ISlotable a_slot)
	{
		SelectedOrderBoardSlot = a_slot;
	}

	/// <summary>
	/// Board index of the work order, or -1 when it is not on the board.
	/// </summary>
	public int GetWorkOrderIndexById(int a_workOrderID)
	{
		return -1;
	}

	public void DestroyWorkOrder(ISlotable a_slot)
	{
	}

	public void ResetActiveTimers()
	{
	}

	public void SetWorkOrderCompleteAfterGameFinished()
	{
	}
}
