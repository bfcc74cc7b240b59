using System;
using System.Collections;
using System.Collections.Generic;
using PriraRen.SaveLoad;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Item catalogue and wallet: lookup, owned counts, purchases and spends, store prices, save.
/// </summary>
public class GameItemsConfig
{
	private const string c_saveFile = "items";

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

	/// <summary>
	/// The catalogue file's shape ({"m_items": [...]}) and the save's.
	/// </summary>
	[Serializable]
	private class ItemList<T>
	{
		public List<T> m_items = new List<T>();
	}

	/// <summary>
	/// Each catalogue entry names its item class in m_class.
	/// </summary>
	[Serializable]
	private class ItemClass
	{
		public string m_class;
	}

	[Serializable]
	private class OwnedItem
	{
		public string m_itemID;
		public int m_count;
	}

	private List<GCGameItemBase> m_gameItemsDataList = new List<GCGameItemBase>();

	private Dictionary<string, int> m_owned = new Dictionary<string, int>();

	/// <summary>
	/// Reads the catalogue from the data file GameItemsConfig and the owned counts of the last Save, and asks the store
	/// for product data and for the purchases it restores.
	/// </summary>
	public GameItemsConfig()
	{
		this.LoadCatalogue(Resources.Load<TextAsset>("GameItemsConfig").text);
		ItemList<OwnedItem> t_saved = SaveLoadManager.LoadFile<ItemList<OwnedItem>>(c_saveFile);
		if (t_saved != null)
		{
			foreach (OwnedItem t_item in t_saved.m_items)
			{
				this.m_owned[t_item.m_itemID] = t_item.m_count;
			}
		}
		AppStore.Initialize(() => this.OnIAPProductDataReceived?.Invoke(), this.OnPurchaseRestored);
	}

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

	/// <summary>
	/// The count of the catalogue's first item of class T.
	/// </summary>
	public int GetNumConsumableOwned<T>() where T : GCConsumableGameItem
	{
		return this.GetOwned(this.m_gameItemsDataList.Find((GCGameItemBase t_item) => t_item is T));
	}

	public bool IsItemOwned(string a_itemID)
	{
		return this.GetOwned(this.GetItemData(a_itemID)) > 0;
	}

	/// <summary>
	/// There is no message UI here: suppressError and suppressSuccessMessage change nothing. Saves unless a_skipSave.
	/// </summary>
	public void PurchaseItem(string a_itemID, Action<bool> a_callback, int amount, bool suppressError, bool suppressSuccessMessage, bool a_skipSave, Origin a_origin)
	{
		this.PurchaseItem(this.GetItemData(a_itemID), a_callback, amount, suppressError, suppressSuccessMessage, a_skipSave, a_origin);
	}

	public void PurchaseItem(GCGameItemBase a_item, Action<bool> a_callback, int amount = 1, bool suppressError = false, bool suppressSuccessMessage = false, bool a_skipSave = false, Origin a_origin = Origin.NONE)
	{
		this.Purchase(a_item, a_callback, amount, !a_skipSave, a_origin);
	}

	public void PurchaseConsumableItem(GCConsumableGameItem a_item, Action<bool> a_callback, int a_amount, bool a_autoSaveDataToFile, bool a_suppressError = false)
	{
		this.Purchase(a_item, a_callback, a_amount, a_autoSaveDataToFile, Origin.NONE);
	}

	public void PurchaseNonConsumableItem(GCNonConsumableGameItem a_item, Action<bool> a_callback = null, bool a_autoSaveDataToFile = true, bool a_suppressError = false, bool a_suppressSuccessMessage = false)
	{
		this.Purchase(a_item, a_callback, 1, a_autoSaveDataToFile, Origin.NONE);
	}

	/// <summary>
	/// False, and nothing spent, when fewer than a_amount are owned.
	/// </summary>
	public bool SpendAmountOfItem<T>(int a_amount, bool a_autoSaveDataToFile) where T : GCConsumableGameItem
	{
		GCGameItemBase t_item = this.m_gameItemsDataList.Find((GCGameItemBase t_candidate) => t_candidate is T);
		if (this.GetOwned(t_item) < a_amount)
		{
			return false;
		}
		this.m_owned[t_item.ItemID] = this.GetOwned(t_item) - a_amount;
		this.Save(a_autoSaveDataToFile);
		this.OnConsumableGameItemSpent?.Invoke(t_item, a_amount);
		return true;
	}

	public float GetIAPProductPrice(GCGameItemBase a_item)
	{
		StoreProduct t_product = this.GetProduct(a_item);
		return t_product == null ? 0f : t_product.Price;
	}

	public string GetIAPProductPriceString(GCGameItemBase a_item)
	{
		StoreProduct t_product = this.GetProduct(a_item);
		return t_product == null ? string.Empty : t_product.PriceString;
	}

	public string GetIAPProductCurrencyCode(GCGameItemBase a_item)
	{
		StoreProduct t_product = this.GetProduct(a_item);
		return t_product == null ? string.Empty : t_product.CurrencyCode;
	}

	public bool HasIAPProductData(GCGameItemBase a_item)
	{
		return this.GetProduct(a_item) != null;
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

	/// <summary>
	/// Writes the owned counts when a_autoSaveDataToFile; the purchases and spends pass on their own flag.
	/// </summary>
	public void Save(bool a_autoSaveDataToFile)
	{
		if (!a_autoSaveDataToFile)
		{
			return;
		}
		ItemList<OwnedItem> t_saved = new ItemList<OwnedItem>();
		foreach (KeyValuePair<string, int> t_pair in this.m_owned)
		{
			t_saved.m_items.Add(new OwnedItem { m_itemID = t_pair.Key, m_count = t_pair.Value });
		}
		SaveLoadManager.SaveFile(c_saveFile, t_saved);
	}

	/// <summary>
	/// A HARD_CURRENCY item is bought from the store and granted only if the store pays. Any other item costs its soft
	/// currency price (SoftCurrencyCost[0] coins each), and is not granted when too few coins are owned.
	/// </summary>
	private void Purchase(GCGameItemBase a_item, Action<bool> a_callback, int a_amount, bool a_autoSaveDataToFile, Origin a_origin)
	{
		if (a_item.CurrencyType == CurrencyType.HARD_CURRENCY)
		{
			this.OnIAPGameItemRequested?.Invoke(a_item, a_amount, string.Empty, a_origin);
			AppStore.Purchase(a_item.ItemID, (bool a_paid) =>
			{
				if (a_paid)
				{
					this.Grant(a_item, a_amount, a_item);
					this.Save(true);
					this.OnIAPGameItemPurchased?.Invoke(a_item, a_amount, string.Empty, a_origin);
				}
				a_callback?.Invoke(a_paid);
			});
			return;
		}
		int[] t_cost = a_item is GCConsumableGameItem t_consumable ? t_consumable.SoftCurrencyCost : null;
		bool t_paid = t_cost == null || t_cost.Length == 0 || t_cost[0] == 0 || this.SpendAmountOfItem<GoldConsumable>(t_cost[0] * a_amount, false);
		if (t_paid)
		{
			this.Grant(a_item, a_amount, a_item);
			this.Save(a_autoSaveDataToFile);
		}
		a_callback?.Invoke(t_paid);
	}

	/// <summary>
	/// A consumable's count goes up by a_amount, a non-consumable is owned; a bundle's contents are granted with it.
	/// </summary>
	private void Grant(GCGameItemBase a_item, int a_amount, GCGameItemBase a_parentItem)
	{
		GCConsumableGameItem t_consumable = a_item as GCConsumableGameItem;
		this.m_owned[a_item.ItemID] = t_consumable == null ? 1 : this.GetOwned(a_item) + a_amount;
		if (a_item is GCBundleGameItem t_bundle)
		{
			foreach (GCBundleGameItem.Content t_content in t_bundle.Contents)
			{
				this.Grant(this.GetItemData(t_content.m_itemID), t_content.m_amount * a_amount, a_item);
			}
		}
		if (t_consumable != null)
		{
			this.OnConsumableGameItemActioned?.Invoke(t_consumable, a_amount, a_parentItem);
		}
	}

	/// <summary>
	/// A purchase the store hands back on a restore: a non-consumable not owned yet is granted and saved as a paid one;
	/// consumables, and bundles of them, are not restored.
	/// </summary>
	private void OnPurchaseRestored(string a_productId)
	{
		GCGameItemBase t_item = this.GetItemData(a_productId);
		if (t_item is GCNonConsumableGameItem && !(t_item is GCBundleGameItem) && !this.IsItemOwned(a_productId))
		{
			this.Grant(t_item, 1, t_item);
			this.Save(true);
			this.OnIAPGameItemPurchased?.Invoke(t_item, 1, string.Empty, Origin.NONE);
		}
	}

	private int GetOwned(GCGameItemBase a_item)
	{
		int t_count;
		return a_item != null && this.m_owned.TryGetValue(a_item.ItemID, out t_count) ? t_count : 0;
	}

	private StoreProduct GetProduct(GCGameItemBase a_item)
	{
		StoreProduct t_product;
		AppStore.Products.TryGetValue(a_item.ItemID, out t_product);
		return t_product;
	}

	/// <summary>
	/// Reads the file once per item class present, each time as a list of that class, and keeps each entry as its own
	/// class.
	/// </summary>
	private void LoadCatalogue(string a_json)
	{
		List<ItemClass> t_classes = JsonUtility.FromJson<ItemList<ItemClass>>(a_json).m_items;
		Dictionary<string, IList> t_lists = new Dictionary<string, IList>();
		for (int i = 0; i < t_classes.Count; i++)
		{
			string t_class = t_classes[i].m_class;
			if (!t_lists.ContainsKey(t_class))
			{
				object t_list = Activator.CreateInstance(typeof(ItemList<>).MakeGenericType(Type.GetType(t_class)));
				JsonUtility.FromJsonOverwrite(a_json, t_list);
				t_lists[t_class] = (IList)t_list.GetType().GetField("m_items").GetValue(t_list);
			}
			this.m_gameItemsDataList.Add((GCGameItemBase)t_lists[t_class][i]);
		}
	}
}
