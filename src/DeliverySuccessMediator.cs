/*
 * Turns a finished run into the delivery success screen. Awake takes its services from the
 * ServiceLocator, so they must be registered before it runs, and subscribes to MENU_SUMMARY_STATE.
 * ShowPanelHandler then reads the active work order, the next level's reward and the owned gold,
 * packs them into one DeliverySuccessUIDataItem and hands it to the panel. The panel's HomePressed
 * event leads back out through a message.
 */
using UnityEngine;

/// <summary>
/// Results screen of a completed run: MENU_SUMMARY_STATE fills the delivery success panel with the run's figures and
/// shows it; its Home button hides it and sends ON_LEAVE_DELIVERY_SUCCESS_PRESSED. The panel starts hidden.
/// </summary>
public class DeliverySuccessMediator : MonoBehaviour
{
	[SerializeField]
	private DeliverySuccessPanel m_deliverySuccessPanel;

	[SerializeField]
	private GamePlayManager m_gamePlayManager;

	[SerializeField]
	private StackManager m_stackManager;

	[SerializeField]
	private StackData m_stackData;

	[SerializeField]
	private CharacterData m_characterData;

	[SerializeField]
	private UpgradeManager m_upgradeManager;

	[SerializeField]
	private LevelupRewardData m_levelupRewardData;

	private MessageService m_messageService;
	private GameConfigService m_gameConfigService;
	private GamePlayerService m_gamePlayerService;

	private void Awake()
	{
		m_messageService = ServiceLocator.GetService<MessageService>();
		m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
		m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();

		m_messageService.Subscribe("MENU_SUMMARY_STATE", ShowPanelHandler);
		m_deliverySuccessPanel.HomePressed += OnHomePressed;
	}

	private void Start()
	{
		m_deliverySuccessPanel.gameObject.SetActive(false);
	}

	private void OnDestroy()
	{
		// Removes the same handler that Awake subscribed, so the message service no longer calls
		// into a destroyed object.
		m_messageService.Unsubscribe("MENU_SUMMARY_STATE", ShowPanelHandler);
	}

	/// <summary>
	/// a_data[0] says whether the opening animation plays. The gold and coins shown before the tips are the totals less
	/// the tip of every delivered package.
	/// </summary>
	private void ShowPanelHandler(params object[] a_data)
	{
		WorkOrderData t_workOrder = m_gamePlayManager.GetActiveWorkOrder();
		// The reward of the level after the player's current one; when it is null,
		// TokenCostPerType and GoldCost below fall back to 0.
		AbstractLevelReward t_nextLevelReward = m_levelupRewardData.GetLevelReward(m_gamePlayerService.GetPlayerLevel() + 1);
		// The run's total tip, taken off both the earned coins and the owned gold: 4 packages at a
		// CoinTip of 5 give 20, so 100 coins earned show as 80 and 300 gold owned as 280.
		int t_tip = m_gamePlayManager.PackagesDeliveredAmount * t_workOrder.CoinTip;
		int t_goldOwned = m_gameConfigService.GameItemConfig.GetNumConsumableOwned<GoldConsumable>();

		DeliverySuccessUIDataItem t_item = new DeliverySuccessUIDataItem
		{
			IsSpecialPackageStack = m_gamePlayManager.HasSpecialPackage,
			IsLostPackageFound = m_gamePlayManager.IsLostPackageFound,
			IsUpgradeReady = m_upgradeManager.IsUpgradeReady(t_nextLevelReward),
			IsSpecialPackageDelivered = m_gamePlayManager.IsSpecialPackageDelivered,
			Stack = m_stackData.GetStackByID(t_workOrder.StackID),
			SpecialPackageIndex = m_stackManager.SpecialPackageIndex,
			CoinsEarnedMinusTip = m_gamePlayManager.CoinsEarnedAmount - t_tip,
			CoinTip = t_workOrder.CoinTip,
			PackagesDeliveredAmount = m_gamePlayManager.PackagesDeliveredAmount,
			TokenCostPerType = t_nextLevelReward == null ? 0 : t_nextLevelReward.TokenCostPerType,
			GoldCost = t_nextLevelReward == null ? 0 : t_nextLevelReward.CoinCost,
			GoldOwned = t_goldOwned,
			GoldOwnedMinusTip = t_goldOwned - t_tip,
			TokensOwned = m_upgradeManager.GetTokensOwned(),
			CharacterSprite = m_characterData.GetCharacterByName(t_workOrder.CharacterName).Sprite
		};

		m_deliverySuccessPanel.gameObject.SetActive(true);
		// a_data[0] must be a bool, or the cast throws.
		m_deliverySuccessPanel.Populate(t_item, (bool)a_data[0]);
	}

	private void OnHomePressed()
	{
		m_deliverySuccessPanel.gameObject.SetActive(false);
		// Sent after hiding, so whatever handles the message finds the panel already closed.
		m_messageService.Send(AppMessages.ON_LEAVE_DELIVERY_SUCCESS_PRESSED);
	}
}
