/*
 * Builds the shop's item lists and carries out purchases. BuyItem sends each item down a path
 * chosen by its shop type: a rewarded advert, a loot box purchase, or a store purchase through the
 * game item config. Callbacks re-enable the purchase button on failure. On success they open a
 * loot box panel or refresh the shop, then update the wallet and sync data. m_itemBase and
 * m_lootBoxType are set in BuyItem and read later by those callbacks, so they always describe the
 * most recent purchase started.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using IxvoVia.Adverts;
using IxvoVia.Adverts.AdvertRequests;
using UnityEngine;

/// <summary>
/// Shop Manager.
/// Manages the shop. What items should go where and purchases.
/// </summary>
public class ShopManager : MonoBehaviour
{ 
	public event Action TimeComplete;
	public event Action TransactionComplete;

	#region Private Member variables
	private ShopState m_shopState                       		= ShopState.OFFERS;
	private Origin m_origin 											= Origin.NONE;
	/// <summary>
	/// Set to true only by the free box button message or the property; nothing in this class
	/// clears it.
	/// </summary>
	private bool m_freeBoxSeen									= false;
	#endregion

	// SERIALISABLE MEMBERS


	#region Serialise Fields
	[SerializeField] private ShopUIItemBuilder m_shopUIItemBuilder 			= null;
	[SerializeField] private ShopData m_shopData										= null;
	[SerializeField] private LootBoxManager m_lootBoxManager							= null;
	[SerializeField] private LootTableDataAsset m_lootTableDataAsset					= null;
	[SerializeField] private LocalisationData m_localisationData						= null;
	[SerializeField] private GameStateMachine m_gameStateMachine						= null;

	#endregion

	#region Private Variables
	private LootUIItemBuilder m_lootUIItemBuilder 		= null;
	private LootBoxTimer m_lootBoxTimer 				= null;
	private MessageService m_messageService				= null;
	private GameConfigService m_gameConfigService 		= null;
	/// <summary>
	/// Stays NO_BOX until BuyItem handles a loot box item; OnLootBoxPurchaseComplete opens the
	/// panel for whatever value it holds when the purchase returns.
	/// </summary>
	private LootBoxType m_lootBoxType 					= LootBoxType.NO_BOX;
	/// <summary>
	/// Last item passed to BuyItem; TransactionCompleteAction reads it to decide whether to report
	/// a coin purchase.
	/// </summary>
	private GCGameItemBase m_itemBase 					= null;
	/// <summary>
	/// Kept so a new ShowAd can clear the previous request and ClearRewardedAdListeners can drop it
	/// once the advert ends.
	/// </summary>
	private BeanRewardedAdvertRequest m_beanRewardedAdvertRequest = null;

	#endregion

	#region Properties

	public LootUIItemBuilder LootUIItemBuilder
	{
		set { m_lootUIItemBuilder = value;}
	}
	
	public ShopState ShopState
	{
		get { return m_shopState; }
		set { m_shopState = value; }
	}


	public Origin Origin
	{
		get { return m_origin; }
		set { m_origin = value; }
	}

	public bool FreeBoxSeen
	{
		get { return m_freeBoxSeen; }
		set { m_freeBoxSeen = value; }
	}

	#endregion
	

	#region Unity methods

	private void Awake()
	{
		m_messageService = ServiceLocator.GetService<MessageService>();
		m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
		m_shopState = ShopState.OFFERS;
		m_origin = Origin.NONE;
		// Subscribed in Awake and removed in OnDestroy, so the flag is tracked even while this
		// object is disabled.
		m_messageService.Subscribe(AppMessages.PRESSED_FREE_BOX_BUTTON, FreeBoxPressedFromDeliverySuccess);
	}

	private void OnEnable()
	{
		// Attached only while enabled, unlike the message subscription in Awake.
		m_gameConfigService.GameItemConfig.OnIAPProductDataReceived += RefreshShopIfProductDataAcquiredWhileViewingShop;
	}

	private void OnDisable()
	{
		m_gameConfigService.GameItemConfig.OnIAPProductDataReceived -= RefreshShopIfProductDataAcquiredWhileViewingShop;
	}

	private void OnDestroy()
	{
		m_messageService.Unsubscribe(AppMessages.PRESSED_FREE_BOX_BUTTON, FreeBoxPressedFromDeliverySuccess);
	}

	private void RefreshShopIfProductDataAcquiredWhileViewingShop()
	{
		// Acts only while the shop state is current, sending the same pair of messages BuyItem
		// sends for a shop purchase with no product data.
		if (m_gameStateMachine.CurrentState == GameState.MENU_SHOP)
		{
			m_messageService.Send(AppMessages.ON_SHOP_PRESSED);
			m_messageService.Send(AppMessages.ON_SHOP_ENABLE_PURCHASE);
		}
	}

	#endregion


	#region Get Items

	public List<ShopUIDataItem> GetOfferItems(LocalisationData a_localisationData)
	{
		return m_shopUIItemBuilder.GetOfferItems(m_shopData, m_gameConfigService, a_localisationData);
	}

	public List<ShopUIDataItem> GetNonConsumableItems(LocalisationData a_localisationData)
	{
		return m_shopUIItemBuilder.GetNonConsumableItems(m_shopData, m_gameConfigService, a_localisationData);
	}

	public List<ShopUIDataItem> GetGemItems(LocalisationData a_localisationData)
	{
		return m_shopUIItemBuilder.GetGemItems(m_shopData, a_localisationData);
	}

	public List<ShopUIDataItem> GetCoinItems(LocalisationData a_localisationData)
	{
		return m_shopUIItemBuilder.GetCoinItems(m_shopData, a_localisationData);
	}

	public List<ShopUIDataItem> GetLootItems(LocalisationData a_localisationData, LootTableDataAsset a_lootTableDataAsset)
	{
		return m_shopUIItemBuilder.GetLootItems(m_shopData, a_localisationData, a_lootTableDataAsset);
	}

	/// <summary>
	/// The timer is built on the first call only; later calls ignore their arguments and return the
	/// same timer. A debug override of 0 or more replaces the balance value (override -1 keeps it).
	/// </summary>
	public LootBoxTimer GetLootBoxTimer(GameBalanceService a_gameBalanceService, GamePlayerService a_gamePlayerService)
	{
		if (m_lootBoxTimer == null)
		{
			int freeBoxCoolDown = a_gameBalanceService.Data.ShopLootboxUnlockTimeMinutes;
			if (SROptions.Current.LootboxTimeOverride >= 0)
			{
				freeBoxCoolDown = SROptions.Current.LootboxTimeOverride;
			}
			m_lootBoxTimer = new LootBoxTimer(freeBoxCoolDown, a_gamePlayerService);
		}

		return m_lootBoxTimer;
	}

	#endregion

	#region Buying Items


	public void BuyItem(ShopUIDataItem a_shopUIDataItem, Origin a_origin)
	{
		// Stored before branching so that whichever callback finishes the purchase sees this item
		// in TransactionCompleteAction.
		SetItemBase(a_shopUIDataItem.GCGameItem);

		if (a_shopUIDataItem.ShopItemType == ShopItemType.BOXES_FREE)
		{
			ShowAd();
		}

		else if (a_shopUIDataItem.ShopItemType == ShopItemType.BOXES_LOOT)
		{
			SetLootboxType((LootBoxConsumable)a_shopUIDataItem.GCGameItem);
			
			// When every decorator toolbox item is already owned, nothing is bought; the button is
			// re-enabled and the method returns.
			if (m_lootBoxType == LootBoxType.DECORATORS_TOOLBOX && m_lootBoxManager.IsEverythingOwned(LootBoxType.DECORATORS_TOOLBOX, m_lootTableDataAsset))
			{
				if (m_gameConfigService.GameItemConfig.OnAllCosmeticsOwned != null)
				{
					m_gameConfigService.GameItemConfig.OnAllCosmeticsOwned.Invoke();					
				}
				m_messageService.Send(AppMessages.ON_SHOP_ENABLE_PURCHASE);				
				return;
			}

			if (a_shopUIDataItem.GCGameItem.CurrencyType == GameItemsConfig.CurrencyType.HARD_CURRENCY)
			{
				// A success comes through this event, a refusal through the callback. The
				// handler is attached before PurchaseItem so it is in place whenever the event
				// fires.
				m_gameConfigService.GameItemConfig.OnIAPGameItemPurchased += OnIAPPurchaseCompleteHandler;
				m_gameConfigService.GameItemConfig.PurchaseItem(a_shopUIDataItem.GCGameItem, OnIAPLootBoxPurchaseRefused, 1, true, true, false, Origin.NONE);
			}
			
			else
			{
				// Other currencies report both success and failure through this one callback.
				m_gameConfigService.GameItemConfig.PurchaseItem(a_shopUIDataItem.GCGameItem, OnLootBoxPurchaseComplete, 1, true, true, false, Origin.NONE);
			}
		}

		else if (a_shopUIDataItem.ShopItemType == ShopItemType.IAP_COINS)
		{
			// Coin packs always use the shop callback, whatever the origin.
			m_gameConfigService.GameItemConfig.PurchaseItem(a_shopUIDataItem.GCGameItem, OnShopPurchaseComplete, 1, true, true, false, Origin.NONE);
		}

		else
		{
			// Remaining items need store product data. With it, the origin picks the callback:
			// SHOP refreshes the shop, any other origin takes the pop-up path.
			bool isProductDataFound = m_gameConfigService.GameItemConfig.HasIAPProductData(a_shopUIDataItem.GCGameItem);

			if (isProductDataFound)
			{
				if (a_origin == Origin.SHOP)
				{
					m_gameConfigService.GameItemConfig.PurchaseItem(a_shopUIDataItem.GCGameItem, OnShopPurchaseComplete, 1, true, true, false, a_origin);
				}

				else
				{
					m_gameConfigService.GameItemConfig.PurchaseItem(a_shopUIDataItem.GCGameItem, OnPopUpPurchaseComplete, 1, true, true, false, a_origin);
				}
			}
			else
			{
				// With no product data, a shop purchase re-sends the shop messages, and
				// NO_ITEM_PRODUCT_DATA goes out for every origin.
				if(a_origin == Origin.SHOP)
				{
					m_messageService.Send(AppMessages.ON_SHOP_PRESSED);
					m_messageService.Send(AppMessages.ON_SHOP_ENABLE_PURCHASE);
				}
				m_messageService.Send(AppMessages.NO_ITEM_PRODUCT_DATA, a_origin);
			}
		}
	}

	#endregion


	#region IAP

	private void OnIAPPurchaseCompleteHandler(GCGameItemBase a_gameItem, int a_amount, string a_receiptValidationState, Origin a_origin)
	{
		// Detaching first means the handler runs at most once for each BuyItem that attached it.
		m_gameConfigService.GameItemConfig.OnIAPGameItemPurchased -= OnIAPPurchaseCompleteHandler;
		OnLootBoxPurchaseComplete(true);

		PriraRen.Skeleton.Argo.ArgoManager.TrySyncDataWithArgo();
	}

	/// <summary>
	/// A refused store purchase detaches the handler, so a later store purchase cannot open this box.
	/// </summary>
	private void OnIAPLootBoxPurchaseRefused(bool a_success)
	{
		if (!a_success)
		{
			m_gameConfigService.GameItemConfig.OnIAPGameItemPurchased -= OnIAPPurchaseCompleteHandler;
			OnLootBoxPurchaseComplete(false);
		}
	}

	/// <summary>
	/// Opens the panel for m_lootBoxType as set by the BuyItem call that started this purchase.
	/// </summary>
	private void OnLootBoxPurchaseComplete(bool a_success)
	{
		if (a_success)
		{
			ShowLootBoxPanel(m_lootBoxType);
			TransactionCompleteAction();
		}
		else
		{
			m_messageService.Send(AppMessages.ON_SHOP_ENABLE_PURCHASE);
		}
	}


	private void OnShopPurchaseComplete(bool a_success)
	{
		if (a_success)
		{
			m_messageService.Send(AppMessages.ON_SHOP_PRESSED);
			TransactionCompleteAction();
		}
		else
		{
			m_messageService.Send(AppMessages.ON_SHOP_ENABLE_PURCHASE);
		}
	}

	/// <summary>
	/// On success, a VIP_STATE message is also sent when the game is in the VIP_PASS state.
	/// </summary>
	private void OnPopUpPurchaseComplete(bool a_success)
	{
		if (a_success)
		{
			TransactionCompleteAction();

			if (m_gameStateMachine.CurrentState == GameState.VIP_PASS)
			{
				m_messageService.Send(AppMessages.VIP_STATE, Origin.VIP);
			}
		}

		else
		{
			m_messageService.Send(AppMessages.ON_SHOP_ENABLE_PURCHASE);			
		}
	}


	#endregion


	#region Private methods


	private void SetLootboxType(LootBoxConsumable a_lootBoxConsumable)
	{
		m_lootBoxType = a_lootBoxConsumable.Type;
	}

	private void SetItemBase(GCGameItemBase a_itemBase)
	{
		m_itemBase = a_itemBase;
	}

	#endregion


	// Update is called once per frame
	private void Update () 
	{
		// Does nothing until GetLootBoxTimer has created the timer.
		if(m_lootBoxTimer == null)
			return;

		m_lootBoxTimer.Update();
	}


	#region Delegates

	private void FreeBoxPressedFromDeliverySuccess(params object[] a_data)
	{
		m_freeBoxSeen = true;
	}

	#endregion
	

	#region AD try again method
	
	/// <summary>
	/// Mutes advert audio and replaces any earlier request. Skipping the reward and failing both
	/// lead to OnWatchedAdUnSuccessfully, so both end in OnAdFail.
	/// </summary>
	private void ShowAd()
	{
		SetAudioActive(false);

		if (m_beanRewardedAdvertRequest != null)
		{
			m_beanRewardedAdvertRequest.ClearAd();
		}

		const bool awardAfterVideoReward = true;
		m_beanRewardedAdvertRequest = new BeanRewardedAdvertRequest(
			AdvertZones.SHOP_LOOT,
			m_localisationData.AdvertLoading,
			m_localisationData.NoAdvertSorry,
			m_localisationData.AdvertNotAvailable,
			m_messageService,
			false, //requires a prompt
			null, // prompt cancel
			OnWatchedAdUnSuccessfully, //skip reward
			null, //too short
			OnWatchedAdSuccessfully,
			OnWatchedAdUnSuccessfully,
			null,
			awardAfterVideoReward);

		AdvertManager.Instance.RequestAdvert(m_beanRewardedAdvertRequest);
		
		AnalyticsHelper.Instance.LogRewardedAdTapped(AdvertZones.SHOP_LOOT);
	}

	/// <summary>
	/// Restores audio and re-enables purchasing before the request is cleared.
	/// </summary>
	private void OnAdFail()
	{
		SetAudioActive(true);
		m_messageService.Send(AppMessages.ON_SHOP_ENABLE_PURCHASE);
		ClearRewardedAdListeners();
	}

	/// <summary>
	/// Requires GetLootBoxTimer to have been called first, because StartTimer and
	/// ChallengeTimeSeconds are used on m_lootBoxTimer directly.
	/// </summary>
	private void OnLootboxAdComplete()
	{
		ShowLootBoxPanel(LootBoxType.FREE_BOX);
		m_lootBoxTimer.StartTimer();
		m_messageService.Send(AppMessages.SET_FREE_LOOT_NOTIFICATION, m_lootBoxTimer.ChallengeTimeSeconds);
		ClearRewardedAdListeners();
		SetAudioActive(true);
		
		AnalyticsHelper.Instance.LogRewardedAdComplete(AdvertZones.SHOP_LOOT);
	}

	/// <summary>
	/// Both advert outcomes wait until the end of the frame before acting. The coroutine is started
	/// on the message service, so it is not tied to this object.
	/// </summary>
	private IEnumerator WatchedAdFrameDelay(bool a_success)
	{
		yield return new WaitForEndOfFrame();
		if (a_success)
		{
			OnLootboxAdComplete();
		}
		else
		{
			OnAdFail();
		}
	}

	private void OnWatchedAdSuccessfully()
	{
		m_messageService.StartCoroutine(WatchedAdFrameDelay(true));
	}

	private void OnWatchedAdUnSuccessfully()
	{
		m_messageService.StartCoroutine(WatchedAdFrameDelay(false));
	}

	#endregion


	private void ShowLootBoxPanel(LootBoxType a_type)
	{
		m_messageService.Send(AppMessages.ON_OPEN_LOOT_BOX_PRESSED, a_type, Origin.SHOP);
	}

	/// <summary>
	/// Only a GoldConsumable is reported to the config, with amount 1 and an empty receipt string;
	/// the wallet update and data sync happen for every item.
	/// </summary>
	private void TransactionCompleteAction()
	{
		if (m_itemBase is GoldConsumable)
		{
			m_gameConfigService.GameItemConfig.OnCoinGameItemPurchased(m_itemBase, 1, string.Empty, Origin.NONE);
		}

		m_messageService.Send(AppMessages.UPDATE_WALLET);

		PriraRen.Skeleton.Argo.ArgoManager.TrySyncDataWithArgo();
	}

	private void SetAudioActive(bool a_isAudioActive)
	{
		m_messageService.Send(AppMessages.AD_AUDIO_ACTIVE, a_isAudioActive);
	}

	private void ClearRewardedAdListeners()
	{
		if (m_beanRewardedAdvertRequest != null) 
		{
			m_beanRewardedAdvertRequest.ClearAd();
			// Setting the field to null stops a later ShowAd from clearing the same request again.
			m_beanRewardedAdvertRequest = null;
		}
	}
}
