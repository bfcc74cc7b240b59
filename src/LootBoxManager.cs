using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rolls, grants and describes the contents of loot boxes.
/// </summary>
public class LootBoxManager : MonoBehaviour
{
	private GCGameItemBase m_itemToUnlock;

	public bool IsEverythingOwned(LootBoxType a_type, LootTableDataAsset a_lootTable)
	{
		return false;
	}

	public GCGameItemReference GetGCGameItemRefByType(LootBoxType a_type)
	{
		return null;
	}

	public List<LootResult> GetLootItems(LootBoxType a_type, LootTableDataAsset a_lootTable, LevelupRewardData a_levelupRewardData)
	{
		return new List<LootResult>();
	}

	public void BundleAndPurchaseItems(List<LootResult> a_loot, LootBoxType a_type)
	{
	}

	public LootUIDataContainer GetUIDataContainer(List<LootResult> a_loot, LootUIItemBuilder a_builder, LootBoxType a_type,
		LootTableDataAsset a_lootTable, SpriteRepositoryController a_sprites)
	{
		return null;
	}

	/// <summary>
	/// Keeps the item that UnlockItem grants after a rewarded advert.
	/// </summary>
	public void SetItemToUnlock(GCGameItemBase a_item)
	{
		m_itemToUnlock = a_item;
	}

	public void UnlockItem()
	{
	}
}
