/*
 * Runs the booster machine: the player pays gems or tokens, or watches an advert, to receive a
 * randomly chosen booster for the next free slot. A caller supplies the pool of unequipped
 * boosters, and each craft removes the previous pick before choosing again. The current icon index
 * counts filled slots and is compared with a slot limit that IsPurchaseButtonsEnabled recomputes
 * from player level, so that call should come before SetButtonsInteractable. Results go out as
 * message service messages and analytics events.
 */
using IxvoVia.UI.Components;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BoosterMachineManager : MonoBehaviour
{
	[SerializeField]
	private PopupConfiguration m_popupConfiguration;

	[SerializeField]
	private BoosterMachineButtonsUIItemBuilder m_boosterMachineButtonsUIItemBuilder;

	[SerializeField]
	private BoosterUILibrary m_boosterUILibrary;

	[SerializeField]
	private TransactionManager m_transactionManager;

	/// <summary>
	/// Number of booster slots already filled. It also indexes the icon, trigger and game object
	/// lists, so it must stay below their lengths.
	/// </summary>
	private int m_currentBoosterIconIndex;

	private MessageService m_messageService;

	private GameBalanceService m_gameBalanceService;

	private GameConfigService m_gameConfigService;

	private BoosterUIDataItem m_chosenPowerUpData;

	private List<BoosterUIDataItem> m_powerUpData = new List<BoosterUIDataItem>();

	private List<BoosterUIDataItem> m_poolOfBoosterUIItems = new List<BoosterUIDataItem>();

	public WatchAdSuccess m_watchAdSuccess;

	/// <summary>
	/// Slot limit. It starts at 2 and is replaced each time IsPurchaseButtonsEnabled runs.
	/// </summary>
	private int m_amountOfPowerupsPossibleToEquip = 2;

	private void Awake()
	{
		this.m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
		this.m_messageService = ServiceLocator.GetService<MessageService>();
		this.m_gameBalanceService = ServiceLocator.GetService<GameBalanceService>();
		this.m_watchAdSuccess = new WatchAdSuccess(this.WatchedAdSuccessfully);
	}

	public List<BoosterButtonUIDataItem> GetBoosterPurchaseButtonUIItems(LevelupRewardData a_levelupRewardData, GamePlayerService a_gamePlayerService, int a_unequippedBoosterCount)
	{
		// Buttons are interactable only when a slot is free and at least one unequipped booster
		// remains.
		bool is_interactable = this.IsPurchaseButtonsEnabled(a_levelupRewardData, a_gamePlayerService) && a_unequippedBoosterCount > 0;
		return this.m_boosterMachineButtonsUIItemBuilder.GetBoosterPurchaseButtonUIItems(is_interactable);
	}

	public BoosterUIDataItem GetRandomBooster()
	{
		// Removing the last pick first means two crafts in a row never return the same booster.
		// The pool is the list passed to SetBoosterUIItemsPool, so the caller's list shrinks too.
		// With an empty pool the error is logged and the previous pick, possibly null, is
		// returned.
		if (this.m_chosenPowerUpData != null)
		{
			this.m_poolOfBoosterUIItems.Remove(this.m_chosenPowerUpData);
		}
		if (this.m_poolOfBoosterUIItems.Count > 0)
		{
			this.m_chosenPowerUpData = this.m_poolOfBoosterUIItems[UnityEngine.Random.Range(0, this.m_poolOfBoosterUIItems.Count)];
		}
		else
		{
			Debug.LogError("No available boosters");
		}
		return this.m_chosenPowerUpData;
	}

	public void SetBoosterUIItemsPool(List<BoosterUIDataItem> a_unequippedUiItems)
	{
		this.m_poolOfBoosterUIItems = a_unequippedUiItems;
	}

	public void CraftPowerUp(CraftableBoosterDataItem a_craftablePowerupContainer)
	{
		BoosterMachineButtonType boosterMachineButtonType = a_craftablePowerupContainer.BoosterMachineButtonType;
		switch (boosterMachineButtonType)
		{
		case BoosterMachineButtonType.Gem:
			this.CraftPowerUp<GemConsumable>(a_craftablePowerupContainer, this.m_gameBalanceService.Data.GemCostToPurchasePowerup);
			break;
		case BoosterMachineButtonType.Token:
			this.CraftPowerUp<BoosterTokenConsumable>(a_craftablePowerupContainer, this.m_gameBalanceService.Data.TokenCostToPurchasePowerup);
			break;
		default:
			if (boosterMachineButtonType == BoosterMachineButtonType.Advert)
			{
				// Advert crafting spends nothing here. The receiver gets the callback and the
				// container, and WatchedAdSuccessfully adds the booster when it is invoked.
				this.m_messageService.Send("WATCH_ADVERT_TO_GET_POWERUP", new object[]
				{
					this.m_watchAdSuccess,
					a_craftablePowerupContainer
				});
			}
			break;
		}
	}

	private void PurchasedWithToken(BoosterTokenManager a_boosterTokenManager)
	{
		a_boosterTokenManager.SetBoosterTokenTimer();
	}

	private void WatchedAdSuccessfully(CraftableBoosterDataItem a_craftablePowerupContainer)
	{
		this.AddBooster(a_craftablePowerupContainer);
	}

	private void CraftPowerUp<T>(CraftableBoosterDataItem a_craftableBoosterDataItem, int a_costToPurchase) where T : GCConsumableGameItem
	{
		// After a successful spend, token purchases start the token timer and gem purchases play
		// the purchase sound before the booster is added. A failed token spend does nothing, while
		// a failed gem spend reports the required cost.
		if (this.m_transactionManager.SpendAmountOfItem<T>(a_costToPurchase, Origin.PURCHASE_BOOSTER, true))
		{
			if (typeof(T) == typeof(BoosterTokenConsumable))
			{
				this.PurchasedWithToken(a_craftableBoosterDataItem.BoosterTokenManager);
			}
			if (typeof(T) == typeof(GemConsumable))
			{
				this.m_messageService.Send("SFX_PLAY_PURCHASE", new object[0]);
			}
			this.AddBooster(a_craftableBoosterDataItem);
		}
		else if (typeof(T) == typeof(GemConsumable))
		{
			this.m_messageService.Send("PLAYER_HAS_INSUFFICIENT_GEMS", new object[]
			{
				a_costToPurchase
			});
		}
	}

	private void AddBooster(CraftableBoosterDataItem a_craftableBoosterDataItem)
	{
		// SetUnlockedIconSprite reads the pick made here, so it must run after GetRandomBooster.
		// Afterwards all three button groups are disabled.
		BoosterUIDataItem randomBooster = this.GetRandomBooster();
		this.m_messageService.Send("CRAFT_POWER_UP_PURCHASE_REQUEST", new object[]
		{
			randomBooster
		});
		this.SetUnlockedIconSprite(a_craftableBoosterDataItem.UnlockedPowerUpIcon, a_craftableBoosterDataItem.BoosterIcons);
		AnalyticsHelper.Instance.LogBoosterPurchased(randomBooster.Type, a_craftableBoosterDataItem.BoosterMachineButtonType);
		this.m_messageService.Send("SET_BOOSTER_NAME_TEXT", new object[]
		{
			randomBooster.Type
		});
		this.m_messageService.Send("BOOSTER_PURCHASE_SUCCEEDED", new object[0]);
		this.SetBoosterButtonsInteractable(a_craftableBoosterDataItem.TokenButton, false);
		this.SetBoosterButtonsInteractable(a_craftableBoosterDataItem.AdButton, false);
		this.SetBoosterButtonsInteractable(a_craftableBoosterDataItem.GemButton, false);
	}

	public void SetCurrentBoosterIconIndex(int a_amount)
	{
		this.m_currentBoosterIconIndex = a_amount;
	}

	public bool IsPurchaseButtonsEnabled(LevelupRewardData a_levelupRewardData, GamePlayerService a_gamePlayerService)
	{
		List<BoosterLevelReward> availableBoosters = a_levelupRewardData.GetAvailableBoosters(a_gamePlayerService.GetPlayerLevel());
		// Caps the available booster count at GameConstants.AMOUNT_OF_BOOSTERS_UNLOCKABLE. For
		// example, with a cap of 3 and 5 boosters available the limit is 3, so purchases stay
		// enabled while the index is 0, 1 or 2.
		this.m_amountOfPowerupsPossibleToEquip = ((availableBoosters.Count >= GameConstants.AMOUNT_OF_BOOSTERS_UNLOCKABLE) ? GameConstants.AMOUNT_OF_BOOSTERS_UNLOCKABLE : availableBoosters.Count);
		return this.m_currentBoosterIconIndex < this.m_amountOfPowerupsPossibleToEquip;
	}

	public int GetBoosterDeliveryTrigger(int[] a_boosterIndex)
	{
		return a_boosterIndex[this.m_currentBoosterIconIndex];
	}

	public void SetBoosterIconStackingState(bool a_state, List<GameObject> a_boosterGameObjects)
	{
		// Sets every object from the current index down to 0, then advances the index. With index
		// 1, objects 1 and 0 change and the index becomes 2.
		for (int i = this.m_currentBoosterIconIndex; i >= 0; i--)
		{
			a_boosterGameObjects[i].gameObject.SetActive(a_state);
		}
		this.m_currentBoosterIconIndex++;
	}

	public void SetButtonsInteractable(Button a_tokenButton, Button a_adButton, Button a_gemButton, bool a_state, Button a_goButton)
	{
		if (this.m_currentBoosterIconIndex < this.m_amountOfPowerupsPossibleToEquip)
		{
			// The token button also needs at least one owned token. Once every slot is filled,
			// only the go button is updated.
			bool hasToken = this.m_gameConfigService.GameItemConfig.GetNumConsumableOwned<BoosterTokenConsumable>() > 0;
			this.SetBoosterButtonsInteractable(a_tokenButton, a_state && hasToken);
			this.SetBoosterButtonsInteractable(a_adButton, a_state);
			this.SetBoosterButtonsInteractable(a_gemButton, a_state);
		}
		else
		{
			this.SetBoosterButtonsInteractable(a_goButton, a_state);
		}
	}

	public void SetUnlockedIconSprite(Image a_powerUpUnlockedImage, List<Image> a_boosterIcons)
	{
		Sprite iconSprite = this.GetIconSprite(this.m_chosenPowerUpData.Type);
		a_powerUpUnlockedImage.sprite = iconSprite;
		// The unlocked preview and the icon for the current slot share the chosen booster's
		// sprite.
		this.GetCurrentPowerUpIcon(a_boosterIcons).sprite = iconSprite;
	}

	private Image GetCurrentPowerUpIcon(List<Image> a_boosterIcons)
	{
		return a_boosterIcons[this.m_currentBoosterIconIndex];
	}

	private Sprite GetIconSprite(BoosterType a_boosterType)
	{
		return this.m_boosterUILibrary.GetSpriteByType(a_boosterType);
	}

	private void SetBoosterButtonsInteractable(List<Button> a_buttons, bool a_state)
	{
		a_buttons.ForEach(delegate(Button button)
		{
			button.interactable = a_state;
		});
	}

	private void SetBoosterButtonsInteractable(Button a_button, bool a_state)
	{
		a_button.interactable = a_state;
	}

	private int GetWhichBoosterAnimationToTrigger(BoosterMachineButtonType a_buttonType, int[] a_animationTriggers)
	{
		return a_animationTriggers[(int)a_buttonType];
	}
}
