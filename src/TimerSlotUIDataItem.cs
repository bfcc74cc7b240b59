using System;

/// <summary>
/// A work order board slot waiting on its timer; the slot offers WorkOrderID again when the timer ends.
/// </summary>
public class TimerSlotUIDataItem : ISlotable
{
	public int WorkOrderID { get; set; }
	public DateTime EndTime;
	/// <summary>
	/// Whole seconds left, as of the last UPDATE_TIMERS.
	/// </summary>
	public int SecondsLeft;
}
