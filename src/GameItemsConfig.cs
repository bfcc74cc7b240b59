using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Item catalogue and wallet: lookup, owned counts, purchases and spends, store prices, save.
/// </summary>
public class GameItemsConfig
{
	public enum CurrencyType
	{
		SOFT_CURRENCY,
		HARD_CURRENCY
	}

	public delegate void IAPItemActionEvent(GCGameItemBase a_item, int a_quantity, string a_receiptValidationState, Origin a_origin);

	public delegate void ConsumableGameItemActionedEvent(GCConsumableGameItem a_item, int a_quantity, GCGameItemBase a_parentItem);

	public delegate void ConsumableGameItemSpentEvent(GCGameItemBase a_item, int a_quantity);

	public event IAPItemActionEvent OnIAPGameItemRequested;

	public event IAPItemActionEvent OnIAPGameItemPurchased;

	public event ConsumableGameItemActionedEvent OnConsumableGameItemActioned;

	public event ConsumableGameItemSpentEvent OnConsumableGameItemSpent;

	public event Action OnIAPProductDataReceived;

	/// <summary>
	/// A plain delegate, not an event: callers outside invoke it when a loot box has nothing left to give.
	/// </summary>
	public Action OnAllCosmeticsOwned;

	[SerializeField]
	private List<GCGameItemBase> m_gameItemsDataList = new List<GCGameItemBase>();

	public List<GCGameItemBase> GameItemsDataList
	{
		get
		{
			return this.m_gameItemsDataList;
		}
	}

	/// <summary>
	/// Null when no item has the id.
	/// </summary>
	public GCGameItemBase GetItemData(string a_itemID)
	{
		return this.m_gameItemsDataList.Find((GCGameItemBase t_item) => t_item.ItemID == a_itemID);
	}

	public T GetItem<T>(string a_itemID) where T : GCGameItemBase
	{
		return this.GetItemData(a_itemID) as T;
	}

	public int GetNumConsumableOwned<T>() where T : GCConsumableGameItem
	{
		return 0;
	}

	public bool IsItemOwned(string a_itemID)
	{
		return false;
	}

	public void PurchaseItem(string a_itemID, Action<bool> a_callback, int amount, bool suppressError, bool suppressSuccessMessage, bool a_flag, Origin a_origin)
	{
		this.PurchaseItem(this.GetItemData(a_itemID), a_callback, amount, suppressError, suppressSuccessMessage, a_flag, a_origin);
	}

	public void PurchaseItem(GCGameItemBase a_item, Action<bool> a_callback, int amount = 1, bool suppressError = false, bool suppressSuccessMessage = false, bool a_flag = false, Origin a_origin = Origin.NONE)
	{
	}

	public void PurchaseConsumableItem(GCConsumableGameItem a_item, Action<bool> a_callback, int a_amount, bool a_flag1, bool a_flag2 = false)
	{
	}

	public void PurchaseNonConsumableItem(GCNonConsumableGameItem a_item, Action<bool> a_callback = null, bool a_flag1 = false, bool a_flag2 = false, bool a_flag3 = false)
	{
	}

	public bool SpendAmountOfItem<T>(int a_amount, bool a_autoSaveDataToFile) where T : GCConsumableGameItem
	{
		return false;
	}

	public float GetIAPProductPrice(GCGameItemBase a_item)
	{
		return 0f;
	}

	public string GetIAPProductPriceString(GCGameItemBase a_item)
	{
		return string.Empty;
	}

	public string GetIAPProductCurrencyCode(GCGameItemBase a_item)
	{
		return string.Empty;
	}

	public bool HasIAPProductData(GCGameItemBase a_item)
	{
		return false;
	}

	/// <summary>
	/// Reports a coin pack bought from the shop as a completed store purchase.
	/// </summary>
	public void OnCoinGameItemPurchased(GCGameItemBase a_item, int a_quantity, string a_receiptValidationState, Origin a_origin)
	{
		if (this.OnIAPGameItemPurchased != null)
		{
			this.OnIAPGameItemPurchased(a_item, a_quantity, a_receiptValidationState, a_origin);
		}
	}

	public void Save(bool a_flag)
	{
	}
}
