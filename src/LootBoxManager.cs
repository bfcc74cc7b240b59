using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rolls, grants and describes the contents of loot boxes. A box gives its table's ItemCount different drops, weighted,
/// leaving out owned items and, before the booster machine opens, boosters; one more drop is kept back as the extra item
/// that a rewarded advert unlocks.
/// </summary>
public class LootBoxManager : MonoBehaviour
{
	private GCGameItemBase m_itemToUnlock;
	private GameConfigService m_gameConfigService;
	private GamePlayerService m_gamePlayerService;
	private List<LootTableDataAsset.LootTableItem> m_remainingDrops = new List<LootTableDataAsset.LootTableItem>();
	private LootResult m_extraLoot;

	private void Awake()
	{
		m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
		m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();
	}

	public bool IsEverythingOwned(LootBoxType a_type, LootTableDataAsset a_lootTable)
	{
		return a_lootTable.GetLootTable(a_type).Items.TrueForAll(
			(LootTableDataAsset.LootTableItem t_drop) => m_gameConfigService.GameItemConfig.IsItemOwned(t_drop.Item.m_itemID));
	}

	/// <summary>
	/// The catalogue's loot box item of that type, or null.
	/// </summary>
	public GCGameItemReference GetGCGameItemRefByType(LootBoxType a_type)
	{
		foreach (GCGameItemBase t_item in m_gameConfigService.GameItemConfig.GameItemsDataList)
		{
			LootBoxConsumable t_box = t_item as LootBoxConsumable;
			if (t_box != null && t_box.Type == a_type)
			{
				GCGameItemReference t_reference = new GCGameItemReference();
				t_reference.m_itemID = t_box.ItemID;
				return t_reference;
			}
		}
		return null;
	}

	public List<LootResult> GetLootItems(LootBoxType a_type, LootTableDataAsset a_lootTable, LevelupRewardData a_levelupRewardData)
	{
		LootTableDataAsset.LootTable t_table = a_lootTable.GetLootTable(a_type);
		bool t_boostersOpen = a_levelupRewardData.IsBoosterMachineAvalable(m_gamePlayerService.GetPlayerLevel());
		m_remainingDrops = t_table.Items.FindAll((LootTableDataAsset.LootTableItem t_drop) => (t_boostersOpen || !t_drop.IsBooster)
			&& (!(GetItem(t_drop) is GCNonConsumableGameItem) || !m_gameConfigService.GameItemConfig.IsItemOwned(t_drop.Item.m_itemID)));

		List<LootResult> t_loot = new List<LootResult>();
		for (int i = 0; i < t_table.ItemCount && m_remainingDrops.Count > 0; i++)
		{
			t_loot.Add(RollDrop());
		}
		return t_loot;
	}

	/// <summary>
	/// Grants every rolled item, then saves once.
	/// </summary>
	public void BundleAndPurchaseItems(List<LootResult> a_loot, LootBoxType a_type)
	{
		foreach (LootResult t_loot in a_loot)
		{
			Grant(t_loot);
		}
		m_gameConfigService.GameItemConfig.Save(true);
	}

	/// <summary>
	/// Also rolls the extra item from the drops left over by GetLootItems.
	/// </summary>
	public LootUIDataContainer GetUIDataContainer(List<LootResult> a_loot, LootUIItemBuilder a_builder, LootBoxType a_type,
		LootTableDataAsset a_lootTable, SpriteRepositoryController a_sprites)
	{
		m_extraLoot = m_remainingDrops.Count > 0 ? RollDrop() : null;

		LootUIDataContainer t_container = new LootUIDataContainer();
		t_container.LootBoxType = a_type;
		foreach (LootResult t_loot in a_loot)
		{
			t_container.Items.Add(a_builder.GetItem(t_loot, a_sprites));
		}
		t_container.ExtraItem = a_builder.GetItem(m_extraLoot, a_sprites);
		return t_container;
	}

	/// <summary>
	/// Keeps the item that UnlockItem grants after a rewarded advert.
	/// </summary>
	public void SetItemToUnlock(GCGameItemBase a_item)
	{
		m_itemToUnlock = a_item;
	}

	/// <summary>
	/// Grants the kept item only when it is the extra item, with the extra loot's amount, then forgets the extra item.
	/// </summary>
	public void UnlockItem()
	{
		if (m_extraLoot == null || m_extraLoot.Item != m_itemToUnlock)
		{
			return;
		}
		Grant(m_extraLoot);
		m_gameConfigService.GameItemConfig.Save(true);
		m_extraLoot = null;
	}

	private GCGameItemBase GetItem(LootTableDataAsset.LootTableItem a_drop)
	{
		return m_gameConfigService.GameItemConfig.GetItemData(a_drop.Item.m_itemID);
	}

	/// <summary>
	/// Picks one of the remaining drops by weight and takes it out of them.
	/// </summary>
	private LootResult RollDrop()
	{
		int t_totalWeight = 0;
		foreach (LootTableDataAsset.LootTableItem t_drop in m_remainingDrops)
		{
			t_totalWeight += t_drop.Weight;
		}
		int t_roll = Random.Range(0, t_totalWeight);
		int t_index = 0;
		while (t_index < m_remainingDrops.Count - 1 && t_roll >= m_remainingDrops[t_index].Weight)
		{
			t_roll -= m_remainingDrops[t_index].Weight;
			t_index++;
		}
		LootTableDataAsset.LootTableItem t_picked = m_remainingDrops[t_index];
		m_remainingDrops.RemoveAt(t_index);
		return new LootResult(GetItem(t_picked), t_picked.Amount);
	}

	private void Grant(LootResult a_loot)
	{
		GCConsumableGameItem t_consumable = a_loot.Item as GCConsumableGameItem;
		if (t_consumable != null)
		{
			m_gameConfigService.GameItemConfig.PurchaseConsumableItem(t_consumable, null, a_loot.Amount, false);
		}
		else
		{
			m_gameConfigService.GameItemConfig.PurchaseNonConsumableItem((GCNonConsumableGameItem)a_loot.Item, null, false);
		}
	}
}
