/// <summary>
/// A work order board slot holding a work order ready to play.
/// </summary>
public class WorkOrderUIDataItem : ISlotable
{
	public int WorkOrderID { get; set; }
	public bool HasSpecialPackage;
}
