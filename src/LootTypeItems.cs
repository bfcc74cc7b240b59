using System;

/// <summary>
/// Loot box items by kind.
/// </summary>
[Serializable]
public class LootTypeItems
{
	public GCGameItemReference DecoratorsToolbox;
}
