using UnityEngine;

/// <summary>
/// One loot item as the loot box panel shows it.
/// </summary>
public class LootUIDataItem
{
	public GCGameItemBase GameItem;
	public int Amount;
	public Sprite Sprite;
}
