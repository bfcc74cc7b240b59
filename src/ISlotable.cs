/// <summary>
/// An item of a slot of the work order board.
/// </summary>
public interface ISlotable
{
	int WorkOrderID { get; }
}
