using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loot table that loot boxes are rolled from: per box type, how many items it gives and what can drop.
/// </summary>
public class LootTableDataAsset : ScriptableObject
{
	public List<LootTable> LootTables = new List<LootTable>();

	/// <summary>
	/// Null when the box type has no table.
	/// </summary>
	public LootTable GetLootTable(LootBoxType a_type)
	{
		return LootTables.Find((LootTable t_table) => t_table.LootBoxType == a_type);
	}

	/// <summary>
	/// What one box type can give.
	/// </summary>
	[Serializable]
	public class LootTable
	{
		public LootBoxType LootBoxType;
		public int ItemCount;
		public List<LootTableItem> Items = new List<LootTableItem>();
	}

	/// <summary>
	/// One possible drop; a higher Weight drops more often. A booster drops only once the booster machine is open.
	/// </summary>
	[Serializable]
	public class LootTableItem
	{
		public GCGameItemReference Item;
		public int Amount;
		public int Weight;
		public bool IsBooster;
	}
}
