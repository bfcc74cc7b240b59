/*
 * Wraps the game item config with helpers that grant currency, upgrade tokens and cosmetics, spend
 * consumables, and pass item events on to analytics and the rest of the game. Awake resolves the
 * services, and Unity runs it before OnEnable, which subscribes to the item config events that
 * OnDisable later removes. On Start, the first-time bundle is granted if it is not yet owned, and
 * an UPDATE_WALLET message is sent. Each grant method looks up an item by the ID stored in the
 * game config and adds the amount. Then it either sends UPDATE_WALLET or raises one of the four
 * token events so listeners can refresh.
 */
using System.Collections.Generic;
using UnityEngine;

public class TransactionManager : MonoBehaviour
{
	private GameConfigService m_gameConfigService;
	private GameBalanceService m_gameBalanceService;
	private GCNonConsumableGameItem m_areaItem;
	private MessageService m_messageService;

	public event System.Action EngineTokenTransaction;

	public event System.Action GripTokenTransaction;

	public event System.Action SuspensionTokenTransaction;

	public event System.Action HandlingTokenTransaction;

	private void Awake()
	{
		this.m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
		this.m_gameBalanceService = ServiceLocator.GetService<GameBalanceService>();
		this.m_messageService = ServiceLocator.GetService<MessageService>();
	}

	private void Start()
	{
		this.PurchaseTempLootItems();
		this.UpdateWallet();
	}

	private void OnEnable()
	{
		this.m_gameConfigService.GameItemConfig.OnIAPGameItemRequested += new GameItemsConfig.IAPItemActionEvent(this.OnIAPItemRequested);
		this.m_gameConfigService.GameItemConfig.OnIAPGameItemPurchased += new GameItemsConfig.IAPItemActionEvent(this.OnIAPItemPurchased);
		this.m_gameConfigService.GameItemConfig.OnConsumableGameItemActioned += new GameItemsConfig.ConsumableGameItemActionedEvent(this.OnConsumableActioned);
		this.m_gameConfigService.GameItemConfig.OnConsumableGameItemSpent += new GameItemsConfig.ConsumableGameItemSpentEvent(this.OnConsumableSpent);
	}

	private void OnDisable()
	{
		// Removing a new delegate built from the same method detaches the handler added in
		// OnEnable, because delegates compare equal by target and method.
		this.m_gameConfigService.GameItemConfig.OnIAPGameItemRequested -= new GameItemsConfig.IAPItemActionEvent(this.OnIAPItemRequested);
		this.m_gameConfigService.GameItemConfig.OnIAPGameItemPurchased -= new GameItemsConfig.IAPItemActionEvent(this.OnIAPItemPurchased);
		this.m_gameConfigService.GameItemConfig.OnConsumableGameItemActioned -= new GameItemsConfig.ConsumableGameItemActionedEvent(this.OnConsumableActioned);
		this.m_gameConfigService.GameItemConfig.OnConsumableGameItemSpent -= new GameItemsConfig.ConsumableGameItemSpentEvent(this.OnConsumableSpent);
	}

	public void PurchaseTempLootItems()
	{
		GCGameItemReference firstTimeGameItemBundle = this.m_gameConfigService.GameConfig.FirstTimeGameItemBundle;
		// Owning the bundle item marks that it was already given, so later starts skip the grant.
		bool flag = this.m_gameConfigService.GameItemConfig.IsItemOwned(firstTimeGameItemBundle.m_itemID);
		if (!flag)
		{
			this.m_gameConfigService.GameItemConfig.PurchaseItem(firstTimeGameItemBundle.m_itemID, null, 1, true, true, false,  Origin.NONE);
		}
	}

	public void PurchaseGoldItem(int a_value)
	{
		GCGameItemReference gold = this.m_gameConfigService.GameConfig.Gold;
		// The cast requires the configured gold item to be a GCConsumableGameItem. Any other type
		// throws InvalidCastException.
		GCConsumableGameItem goldItem = (GCConsumableGameItem)this.m_gameConfigService.GameItemConfig.GetItemData(gold.m_itemID);
		this.m_gameConfigService.GameItemConfig.PurchaseConsumableItem(goldItem, null, a_value, true, false);
	}

	public void GiveGold(int a_amount)
	{
		string itemID = this.m_gameConfigService.GameConfig.Gold.m_itemID;
		GoldConsumable item = this.m_gameConfigService.GameItemConfig.GetItem<GoldConsumable>(itemID);
		this.m_gameConfigService.GameItemConfig.PurchaseConsumableItem(item, null, a_amount, true, false);
		// The wallet message follows the grant so the shown totals pick up the new amount.
		this.UpdateWallet();
	}

	public void GiveGems(int a_amount)
	{
		string itemID = this.m_gameConfigService.GameConfig.Gem.m_itemID;
		GemConsumable item = this.m_gameConfigService.GameItemConfig.GetItem<GemConsumable>(itemID);
		this.m_gameConfigService.GameItemConfig.PurchaseConsumableItem(item, null, a_amount, true, false);
		this.UpdateWallet();
	}

	public void GiveEngineUpgradeToken(int a_amount)
	{
		string itemID = this.m_gameConfigService.GameConfig.TokenEngine.m_itemID;
		TokenEngineConsumable item = this.m_gameConfigService.GameItemConfig.GetItem<TokenEngineConsumable>(itemID);
		this.m_gameConfigService.GameItemConfig.PurchaseConsumableItem(item, null, a_amount, true, false);
		// Token grants raise their token event instead of sending UPDATE_WALLET, so subscribers to
		// EngineTokenTransaction handle any refresh.
		this.OnEngineTokenTransaction();
	}

	public void GiveGripUpgradeToken(int a_amount)
	{
		string itemID = this.m_gameConfigService.GameConfig.TokenGrip.m_itemID;
		TokenGripConsumable item = this.m_gameConfigService.GameItemConfig.GetItem<TokenGripConsumable>(itemID);
		this.m_gameConfigService.GameItemConfig.PurchaseConsumableItem(item, null, a_amount, true, false);
		this.OnGripTokenTransaction();
	}

	public void GiveSuspensionUpgradeToken(int a_amount)
	{
		string itemID = this.m_gameConfigService.GameConfig.TokenSuspension.m_itemID;
		TokenSuspensionConsumable item = this.m_gameConfigService.GameItemConfig.GetItem<TokenSuspensionConsumable>(itemID);
		this.m_gameConfigService.GameItemConfig.PurchaseConsumableItem(item, null, a_amount, true, false);
		this.OnSuspensionTokenTransaction();
	}

	public void GiveHandlingUpgradeToken(int a_amount)
	{
		string itemID = this.m_gameConfigService.GameConfig.TokenHandling.m_itemID;
		TokenHandlingConsumable item = this.m_gameConfigService.GameItemConfig.GetItem<TokenHandlingConsumable>(itemID);
		this.m_gameConfigService.GameItemConfig.PurchaseConsumableItem(item, null, a_amount, true, false);
		this.OnHandlingTokenTransaction();
	}

	public void GiveBoosterToken(int a_amount)
	{
		string itemID = this.m_gameConfigService.GameConfig.BoosterTokenConsumable.m_itemID;
		BoosterTokenConsumable item = this.m_gameConfigService.GameItemConfig.GetItem<BoosterTokenConsumable>(itemID);
		this.m_gameConfigService.GameItemConfig.PurchaseConsumableItem(item, null, a_amount, true, false);
		this.OnHandlingTokenTransaction();
	}

	public void PurchaseAllCosmetics(CosmeticType a_cosmeticTypeFilter, Rarity a_rarityFilter)
	{
		// Matches are gathered in a first pass and bought in a second pass, followed by a single
		// Save call at the end.
		List<GCNonConsumableGameItem> matchingCosmetics = new List<GCNonConsumableGameItem>();
		foreach (GCGameItemBase gameItem in this.m_gameConfigService.GameItemConfig.GameItemsDataList)
		{
			ICosmeticItem cosmeticItem = gameItem as ICosmeticItem;
			// Only items that implement ICosmeticItem and are marked as included in the game are
			// considered.
			if (cosmeticItem != null && gameItem.IsIncludedInGame)
			{
				// NONE in either filter turns off filtering on that property. For example,
				// PurchaseAllCosmetics(CosmeticType.NONE, Rarity.NONE) buys every included
				// cosmetic.
				if (a_cosmeticTypeFilter == CosmeticType.NONE || cosmeticItem.CosmeticType == a_cosmeticTypeFilter)
				{
					// With a rarity filter other than NONE, each matching cosmetic must implement
					// IRarityItem, or reading Rarity through the null as-cast throws.
					if (a_rarityFilter == Rarity.NONE || (cosmeticItem as IRarityItem).Rarity == a_rarityFilter)
					{
						matchingCosmetics.Add(gameItem as GCNonConsumableGameItem);
					}
				}
			}
		}
		foreach (GCNonConsumableGameItem cosmetic in matchingCosmetics)
		{
			this.m_gameConfigService.GameItemConfig.PurchaseNonConsumableItem(cosmetic, null, false, false, false);
		}
		this.m_gameConfigService.GameItemConfig.Save(true);
	}

	public bool SpendAmountOfItem<T>(int a_amount, Origin a_origin = Origin.NONE, bool a_autoSaveDataToFile = true) where T : GCConsumableGameItem
	{
		bool result;
		// When the item config refuses the spend, this returns false and reports nothing. Only a
		// successful spend is passed to UserPropertyEventHelper, along with the full type name of
		// T from typeof(T).ToString() and the origin.
		if (this.m_gameConfigService.GameItemConfig.SpendAmountOfItem<T>(a_amount, a_autoSaveDataToFile))
		{
			UserPropertyEventHelper.Instance.OnConsumableGameItemSpent(typeof(T).ToString(), a_amount, a_origin);
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	private void OnIAPItemRequested(GCGameItemBase a_itemActioned, int a_quantity, string a_receiptValidationState, Origin a_origin)
	{
		// Logs the start of an in-app purchase with the store price as text, as a number and as a
		// currency code.
		float iAPProductPrice = this.m_gameConfigService.GameItemConfig.GetIAPProductPrice(a_itemActioned);
		string iAPProductCurrencyCode = this.m_gameConfigService.GameItemConfig.GetIAPProductCurrencyCode(a_itemActioned);
		AnalyticsHelper.Instance.LogIAPStart(a_itemActioned, this.m_gameConfigService.GameItemConfig.GetIAPProductPriceString(a_itemActioned), a_origin, new float?(iAPProductPrice), iAPProductCurrencyCode);
	}

	private void OnIAPItemPurchased(GCGameItemBase a_itemActioned, int a_quantity, string a_receiptValidationState, Origin a_origin)
	{
		this.UpdateWallet();
		string iAPProductPriceString = this.m_gameConfigService.GameItemConfig.GetIAPProductPriceString(a_itemActioned);
		float iAPProductPrice = this.m_gameConfigService.GameItemConfig.GetIAPProductPrice(a_itemActioned);
		string iAPProductCurrencyCode = this.m_gameConfigService.GameItemConfig.GetIAPProductCurrencyCode(a_itemActioned);
		AnalyticsHelper.Instance.LogIAPVerified(a_itemActioned, iAPProductPriceString, a_receiptValidationState, a_origin, new float?(iAPProductPrice), iAPProductCurrencyCode);
		// Every verified purchase of an item priced in hard currency also grants the remove-ads
		// item.
		if (a_itemActioned.CurrencyType == GameItemsConfig.CurrencyType.HARD_CURRENCY)
		{
			GCGameItemReference removeAdsItem = this.m_gameConfigService.GameConfig.RemoveAdsItem;
			this.m_gameConfigService.GameItemConfig.PurchaseItem(removeAdsItem.m_itemID, null, 1, true, true, false, Origin.NONE);
		}
	}

	private void UpdateWallet()
	{
		// This is the single place that sends the wallet refresh message after grants, purchases,
		// item actions and spends.
		this.m_messageService.Send("UPDATE_WALLET", new object[0]);
	}

	private void OnEngineTokenTransaction()
	{
		// The null check skips raising the event when nothing has subscribed.
		if (this.EngineTokenTransaction != null)
		{
			this.EngineTokenTransaction();
		}
	}

	private void OnGripTokenTransaction()
	{
		if (this.GripTokenTransaction != null)
		{
			this.GripTokenTransaction();
		}
	}

	private void OnSuspensionTokenTransaction()
	{
		if (this.SuspensionTokenTransaction != null)
		{
			this.SuspensionTokenTransaction();
		}
	}

	private void OnHandlingTokenTransaction()
	{
		if (this.HandlingTokenTransaction != null)
		{
			this.HandlingTokenTransaction();
		}
	}

	private void OnConsumableActioned(GCConsumableGameItem a_item, int a_amount, GCGameItemBase a_origin)
	{
		this.UpdateWallet();
	}

	private void OnConsumableSpent(GCGameItemBase a_item, int a_amount)
	{
		// A spend also asks for the purchase sound, while an item action only refreshes the
		// wallet.
		this.UpdateWallet();
		this.m_messageService.Send("SFX_PLAY_PURCHASE", new object[0]);
	}
}
