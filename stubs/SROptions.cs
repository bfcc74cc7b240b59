// Stand-in for the debug options panel's SROptions (the debug tool is not here): the game's debug overrides, off until a caller sets them.
/// <summary>
/// The game's debug overrides. An override applies only when it is 0 or more, so each starts off,
/// at -1, until a caller (a test) sets it.
/// </summary>
public partial class SROptions
{
	public static SROptions Current { get; } = new SROptions();

	/// <summary>
	/// Minutes of the free loot box cool-down, replacing the balance value when 0 or more.
	/// </summary>
	public int LootboxTimeOverride { get; set; } = -1;

	/// <summary>
	/// ID of the work order to play instead of the chosen one, when 0 or more.
	/// </summary>
	public int WorkOrderOverride { get; set; } = -1;
}
