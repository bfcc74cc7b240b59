/// <summary>
/// Saved state of one order-board slot.
/// </summary>
[System.Serializable]
public class PlayerSlotData
{
	public bool HasSpecialPackage;
	/// <summary>
	/// Index of the special package in the stack; -1 when there is none.
	/// </summary>
	public int SpecialPackageIndex = -1;

	public void ClearSpecialPackage()
	{
		HasSpecialPackage = false;
		SpecialPackageIndex = -1;
	}
}
