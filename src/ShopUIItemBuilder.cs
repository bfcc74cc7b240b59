using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the shop entries of each tab from ShopData, in the data's order.
/// </summary>
public class ShopUIItemBuilder : MonoBehaviour
{
	private GameConfigService m_gameConfigService;

	private void Awake()
	{
		m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
	}

	/// <summary>
	/// Offers already owned are left out.
	/// </summary>
	public List<ShopUIDataItem> GetOfferItems(ShopData a_shopData, GameConfigService a_gameConfigService, LocalisationData a_localisationData)
	{
		return GetItems(a_shopData, ShopItemType.OFFERS, true);
	}

	/// <summary>
	/// Items already owned (the VIP pass once bought) are left out.
	/// </summary>
	public List<ShopUIDataItem> GetNonConsumableItems(ShopData a_shopData, GameConfigService a_gameConfigService, LocalisationData a_localisationData)
	{
		return GetItems(a_shopData, ShopItemType.NON_CONSUMABLE, true);
	}

	public List<ShopUIDataItem> GetGemItems(ShopData a_shopData, LocalisationData a_localisationData)
	{
		return GetItems(a_shopData, ShopItemType.IAP_GEMS, false);
	}

	public List<ShopUIDataItem> GetCoinItems(ShopData a_shopData, LocalisationData a_localisationData)
	{
		return GetItems(a_shopData, ShopItemType.IAP_COINS, false);
	}

	/// <summary>
	/// The free box first, then the boxes for sale.
	/// </summary>
	public List<ShopUIDataItem> GetLootItems(ShopData a_shopData, LocalisationData a_localisationData, LootTableDataAsset a_lootTable)
	{
		List<ShopUIDataItem> t_items = GetItems(a_shopData, ShopItemType.BOXES_FREE, false);
		t_items.AddRange(GetItems(a_shopData, ShopItemType.BOXES_LOOT, false));
		return t_items;
	}

	/// <summary>
	/// A store item costs its store price, any other its first soft-currency price.
	/// </summary>
	private List<ShopUIDataItem> GetItems(ShopData a_shopData, ShopItemType a_type, bool a_skipOwned)
	{
		GameItemsConfig t_config = m_gameConfigService.GameItemConfig;
		List<ShopUIDataItem> t_items = new List<ShopUIDataItem>();
		foreach (ShopDataItem t_dataItem in a_shopData.ShopDataItems)
		{
			if (t_dataItem.ShopItemType != a_type || (a_skipOwned && t_config.IsItemOwned(t_dataItem.Item.m_itemID)))
			{
				continue;
			}
			GCGameItemBase t_item = t_config.GetItemData(t_dataItem.Item.m_itemID);
			GCConsumableGameItem t_consumable = t_item as GCConsumableGameItem;
			ShopUIDataItem t_uiItem = new ShopUIDataItem();
			t_uiItem.SpriteName = t_dataItem.SpriteName;
			t_uiItem.GCGameItem = t_item;
			t_uiItem.ShopItemType = a_type;
			if (t_item.CurrencyType == GameItemsConfig.CurrencyType.HARD_CURRENCY)
			{
				t_uiItem.Cost = t_config.GetIAPProductPriceString(t_item);
			}
			else if (t_consumable != null && t_consumable.SoftCurrencyCost != null && t_consumable.SoftCurrencyCost.Length > 0)
			{
				t_uiItem.Cost = t_consumable.SoftCurrencyCost[0].ToString();
			}
			t_items.Add(t_uiItem);
		}
		return t_items;
	}
}
