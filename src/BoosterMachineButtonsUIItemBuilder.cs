using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the purchase buttons of the booster machine, with their prices.
/// </summary>
public class BoosterMachineButtonsUIItemBuilder : MonoBehaviour
{
	private GameConfigService m_gameConfigService;
	private GameBalanceService m_gameBalanceService;

	private void Awake()
	{
		m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
		m_gameBalanceService = ServiceLocator.GetService<GameBalanceService>();
	}

	/// <summary>
	/// The token button also needs a token owned, as in BoosterMachineManager.SetButtonsInteractable.
	/// </summary>
	public List<BoosterButtonUIDataItem> GetBoosterPurchaseButtonUIItems(bool a_isInteractable)
	{
		bool t_hasToken = m_gameConfigService.GameItemConfig.GetNumConsumableOwned<BoosterTokenConsumable>() > 0;
		return new List<BoosterButtonUIDataItem>
		{
			new BoosterButtonUIDataItem { ButtonType = BoosterMachineButtonType.Token, IsEnabled = a_isInteractable && t_hasToken, Amount = m_gameBalanceService.Data.TokenCostToPurchasePowerup },
			new BoosterButtonUIDataItem { ButtonType = BoosterMachineButtonType.Advert, IsEnabled = a_isInteractable },
			new BoosterButtonUIDataItem { ButtonType = BoosterMachineButtonType.Gem, IsEnabled = a_isInteractable, Amount = m_gameBalanceService.Data.GemCostToPurchasePowerup }
		};
	}
}
