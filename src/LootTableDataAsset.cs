using UnityEngine;

/// <summary>
/// Loot table that loot boxes are rolled from.
/// </summary>
public class LootTableDataAsset : ScriptableObject
{
}
