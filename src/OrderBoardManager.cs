using System;
using System.Collections.Generic;
using I2.Loc;
using IxvoVia.DeepLinking;
using UnityEngine;

/// <summary>
/// The work order board: one slot per board work order, the selected slot, slot timers and completed orders. A slot
/// holds its work order (WorkOrderUIDataItem) or, after the order is done above level 1 or destroyed, a timer
/// (TimerSlotUIDataItem) that UPDATE_TIMERS counts down; when it ends, WORK_ORDER_TIMER_FINISHED is sent with the slot
/// index and the slot offers the order again. A slot's timer schedules a notification for its end, cancelled when the
/// timer finishes.
/// </summary>
public class OrderBoardManager : MonoBehaviour
{
	[SerializeField]
	private WorkOrderRepository m_workOrderRepository;

	[SerializeField]
	private GamePlayManager m_gamePlayManager;

	[SerializeField]
	private int m_slotTimerSeconds = 600;

	[SerializeField]
	private LocalizedString m_timerNotificationTitle;

	[SerializeField]
	private LocalizedString m_timerNotificationBody;

	/// <summary>
	/// A slot's timer notification has this ID plus the slot's index.
	/// </summary>
	[SerializeField]
	private int m_timerNotificationID = 100;

	private List<ISlotable> m_slots = new List<ISlotable>();
	private MessageService m_messageService;
	private GamePlayerService m_gamePlayerService;

	public ISlotable SelectedOrderBoardSlot { get; private set; }
	public ISlotable WorkOrderCompletedViaRun { get; set; }

	private void Awake()
	{
		m_messageService = ServiceLocator.GetService<MessageService>();
		m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();

		m_messageService.Subscribe(AppMessages.UPDATE_TIMERS, UpdateTimersHandler);
		m_messageService.Subscribe("SET_WORK_ORDER_TO_TIMER", SetWorkOrderToTimerHandler);
		m_messageService.Subscribe("FINISH_ORDER_BOARD_SLOT_TIMER", FinishSlotTimerHandler);
	}

	private void OnDestroy()
	{
		m_messageService.Unsubscribe(AppMessages.UPDATE_TIMERS, UpdateTimersHandler);
		m_messageService.Unsubscribe("SET_WORK_ORDER_TO_TIMER", SetWorkOrderToTimerHandler);
		m_messageService.Unsubscribe("FINISH_ORDER_BOARD_SLOT_TIMER", FinishSlotTimerHandler);
	}

	/// <summary>
	/// Index of the slot among the active requests, or -1.
	/// </summary>
	public int GetActiveRequestIndex(ISlotable a_slot)
	{
		return m_slots.IndexOf(a_slot);
	}

	/// <summary>
	/// False when the slot holds no timer.
	/// </summary>
	public bool FinishedWorkOrderTimer(int a_slotIndex, LevelupRewardData a_levelupRewardData, StackManager a_stackManager)
	{
		TimerSlotUIDataItem t_timer = GetSlotItemByIndex(a_slotIndex) as TimerSlotUIDataItem;
		if (t_timer == null)
		{
			return false;
		}

		m_slots[a_slotIndex] = new WorkOrderUIDataItem { WorkOrderID = t_timer.WorkOrderID };
		NotificationManager.Instance.CancelNotification(m_timerNotificationID + a_slotIndex);
		return true;
	}

	/// <summary>
	/// The board's slots, made on the first call, with each work order's special package flag from the player's slot
	/// data (which gets one entry per slot).
	/// </summary>
	public List<ISlotable> GenerateOrderBoardSlotItems(int a_playerLevel, StackManager a_stackManager, LevelupRewardData a_levelupRewardData,
		LocalisationData a_localisationData)
	{
		List<WorkOrderData> t_orders = m_workOrderRepository.GetBoardWorkOrders();
		PlayerData t_data = m_gamePlayerService.Data;
		if (t_data.SlotData == null || t_data.SlotData.Length < t_orders.Count)
		{
			PlayerSlotData[] t_slotData = new PlayerSlotData[t_orders.Count];
			for (int i = 0; i < t_slotData.Length; i++)
			{
				t_slotData[i] = t_data.SlotData != null && i < t_data.SlotData.Length ? t_data.SlotData[i] : new PlayerSlotData();
			}
			t_data.SlotData = t_slotData;
		}

		for (int i = m_slots.Count; i < t_orders.Count; i++)
		{
			m_slots.Add(new WorkOrderUIDataItem { WorkOrderID = t_orders[i].ID });
		}

		for (int i = 0; i < m_slots.Count; i++)
		{
			WorkOrderUIDataItem t_workOrder = m_slots[i] as WorkOrderUIDataItem;
			if (t_workOrder != null)
			{
				t_workOrder.HasSpecialPackage = t_data.SlotData[i].HasSpecialPackage;
			}
		}
		return new List<ISlotable>(m_slots);
	}

	/// <summary>
	/// Null when no slot has the index.
	/// </summary>
	public ISlotable GetSlotItemByIndex(int a_index)
	{
		return a_index >= 0 && a_index < m_slots.Count ? m_slots[a_index] : null;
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
		return m_slots.FindIndex((ISlotable t_slot) => t_slot.WorkOrderID == a_workOrderID);
	}

	/// <summary>
	/// The slot waits on a timer, as after a completed run.
	/// </summary>
	public void DestroyWorkOrder(ISlotable a_slot)
	{
		SetSlotTimer(m_slots.IndexOf(a_slot));
	}

	/// <summary>
	/// Every running slot timer ends at the next UPDATE_TIMERS.
	/// </summary>
	public void ResetActiveTimers()
	{
		foreach (ISlotable t_slot in m_slots)
		{
			TimerSlotUIDataItem t_timer = t_slot as TimerSlotUIDataItem;
			if (t_timer != null)
			{
				t_timer.EndTime = DateTime.UtcNow;
			}
		}
	}

	/// <summary>
	/// Remembers the slot of the run's work order (null for an order not on the board).
	/// </summary>
	public void SetWorkOrderCompleteAfterGameFinished()
	{
		WorkOrderCompletedViaRun = GetSlotItemByIndex(GetWorkOrderIndexById(m_gamePlayManager.GetActiveWorkOrder().ID));
	}

	private void SetSlotTimer(int a_slotIndex)
	{
		if (a_slotIndex < 0)
		{
			return;
		}

		m_slots[a_slotIndex] = new TimerSlotUIDataItem
		{
			WorkOrderID = m_slots[a_slotIndex].WorkOrderID,
			EndTime = DateTime.UtcNow.AddSeconds(m_slotTimerSeconds),
			SecondsLeft = m_slotTimerSeconds
		};
		m_gamePlayerService.Data.SlotData[a_slotIndex].ClearSpecialPackage();
		new OrderBoardNotifications().StartLocalNotification(m_timerNotificationTitle, m_timerNotificationBody, DateTime.Now.AddSeconds(m_slotTimerSeconds),
			string.Empty, m_timerNotificationID + a_slotIndex);
	}

	private void UpdateTimersHandler(params object[] a_data)
	{
		DateTime t_now = (DateTime)a_data[0];
		for (int i = 0; i < m_slots.Count; i++)
		{
			TimerSlotUIDataItem t_timer = m_slots[i] as TimerSlotUIDataItem;
			if (t_timer == null)
			{
				continue;
			}

			t_timer.SecondsLeft = Math.Max(0, (int)Math.Ceiling((t_timer.EndTime - t_now).TotalSeconds));
			if (t_timer.SecondsLeft == 0)
			{
				m_messageService.Send(AppMessages.WORK_ORDER_TIMER_FINISHED, i);
			}
		}
	}

	private void SetWorkOrderToTimerHandler(params object[] a_data)
	{
		SetSlotTimer(m_slots.IndexOf(WorkOrderCompletedViaRun));
	}

	/// <summary>
	/// a_data is (bool, slot index): the slot's timer ends now.
	/// </summary>
	private void FinishSlotTimerHandler(params object[] a_data)
	{
		m_messageService.Send(AppMessages.WORK_ORDER_TIMER_FINISHED, (int)a_data[1]);
	}
}
