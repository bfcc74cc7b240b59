/// <summary>
/// A purchase button of the booster machine.
/// </summary>
public class BoosterButtonUIDataItem
{
	public BoosterMachineButtonType ButtonType;
	public bool IsEnabled;
	public int Amount;
}
