/// <summary>
/// A work order board slot waiting on its timer.
/// </summary>
public class TimerSlotUIDataItem : ISlotable
{
	public int WorkOrderID { get; set; }
}
