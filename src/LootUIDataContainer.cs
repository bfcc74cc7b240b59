using System.Collections.Generic;

/// <summary>
/// What the loot box panel shows: the granted items, and the extra item a rewarded advert unlocks.
/// </summary>
public class LootUIDataContainer
{
	public LootBoxType LootBoxType;
	public List<LootUIDataItem> Items = new List<LootUIDataItem>();
	/// <summary>
	/// Null when the table had nothing more to give.
	/// </summary>
	public LootUIDataItem ExtraItem;
}
