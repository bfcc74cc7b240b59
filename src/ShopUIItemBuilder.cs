using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the shop entries of each tab.
/// </summary>
public class ShopUIItemBuilder : MonoBehaviour
{
	public List<ShopUIDataItem> GetOfferItems(ShopData a_shopData, GameConfigService a_gameConfigService, LocalisationData a_localisationData)
	{
		return new List<ShopUIDataItem>();
	}

	public List<ShopUIDataItem> GetNonConsumableItems(ShopData a_shopData, GameConfigService a_gameConfigService, LocalisationData a_localisationData)
	{
		return new List<ShopUIDataItem>();
	}

	public List<ShopUIDataItem> GetGemItems(ShopData a_shopData, LocalisationData a_localisationData)
	{
		return new List<ShopUIDataItem>();
	}

	public List<ShopUIDataItem> GetCoinItems(ShopData a_shopData, LocalisationData a_localisationData)
	{
		return new List<ShopUIDataItem>();
	}

	public List<ShopUIDataItem> GetLootItems(ShopData a_shopData, LocalisationData a_localisationData, LootTableDataAsset a_lootTable)
	{
		return new List<ShopUIDataItem>();
	}
}
