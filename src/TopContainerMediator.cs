/*
 * Drives the shared top bar. Bus messages set, show or hide it and refresh its XP, coin and gem
 * figures, while its nine buttons become navigation, shop and VIP messages. Several buttons share
 * one message and differ only in their payload, so receivers must read the arguments to tell them
 * apart. Bus subscriptions last from Awake to OnDestroy, so the counters keep updating while this
 * component is disabled.
 */
using UnityEngine;

public class TopContainerMediator : MonoBehaviour
{
	[SerializeField]
	private TopContainer m_topContainer;

	private MessageService m_messageService;

	private void Awake()
	{
		m_messageService = ServiceLocator.GetService<MessageService>();

		// These subscriptions are made once in Awake and removed in OnDestroy. Only the button
		// events follow OnEnable/OnDisable.
		m_messageService.Subscribe("SET_TOP_CONTAINER", SetPanelHandler);
		m_messageService.Subscribe("HIDE_TOP_CONTAINER", HidePanelHandler);
		m_messageService.Subscribe("SHOW_TOP_CONTAINER", ShowPanelHandler);

		m_messageService.Subscribe("UPDATE_XP", OnUpdateLevel);
		m_messageService.Subscribe("UPDATE_GOLD", OnUpdateCoins);
		m_messageService.Subscribe("UPDATE_GEMS", OnUpdateGems);
	}

	private void Start()
	{
	}

	private void OnEnable()
	{
		m_topContainer.LeaderboardPressed += OnLeaderboardPressed;
		m_topContainer.VehiclePressed += OnVehiclePressed;
		m_topContainer.CustomisePressed += OnCustomisePressed;
		m_topContainer.GemsPressed += OnGemsPressed;
		m_topContainer.CoinsPressed += OnCoinsPressed;
		m_topContainer.ShopOffersPressed += OnShopOffersPressed;
		m_topContainer.BackPressed += OnBackPressed;
		m_topContainer.SettingsPressed += OnSettingsPressed;
		m_topContainer.VipPressed += OnVipPressed;
	}

	private void OnDisable()
	{
		m_topContainer.LeaderboardPressed -= OnLeaderboardPressed;
		m_topContainer.VehiclePressed -= OnVehiclePressed;
		m_topContainer.CustomisePressed -= OnCustomisePressed;
		m_topContainer.GemsPressed -= OnGemsPressed;
		m_topContainer.CoinsPressed -= OnCoinsPressed;
		m_topContainer.ShopOffersPressed -= OnShopOffersPressed;
		m_topContainer.BackPressed -= OnBackPressed;
		m_topContainer.SettingsPressed -= OnSettingsPressed;
		m_topContainer.VipPressed -= OnVipPressed;
	}

	private void OnDestroy()
	{
		m_messageService.Unsubscribe("SET_TOP_CONTAINER", SetPanelHandler);
		m_messageService.Unsubscribe("HIDE_TOP_CONTAINER", HidePanelHandler);
		m_messageService.Unsubscribe("SHOW_TOP_CONTAINER", ShowPanelHandler);
		m_messageService.Unsubscribe("UPDATE_XP", OnUpdateLevel);
		m_messageService.Unsubscribe("UPDATE_GOLD", OnUpdateCoins);
		m_messageService.Unsubscribe("UPDATE_GEMS", OnUpdateGems);
	}

	private void OnLeaderboardPressed()
	{
		m_messageService.Send("ON_LEADERBOARD_PRESSED");
	}

	/// <summary>
	/// Vehicle and customise share ON_VEHICLE_PRESSED: this button sends true and
	/// OnCustomisePressed sends false.
	/// </summary>
	private void OnVehiclePressed()
	{
		m_messageService.Send("ON_VEHICLE_PRESSED", true);
	}

	private void OnCustomisePressed()
	{
		m_messageService.Send("ON_VEHICLE_PRESSED", false);
	}

	private void OnVipPressed()
	{
		m_messageService.Send("VIP_STATE", Origin.NONE);
	}

	/// <summary>
	/// Gems, coins and offers all send ON_SHOP_PRESSED with the shop tab to open first and a HUD
	/// origin second.
	/// </summary>
	private void OnGemsPressed()
	{
		m_messageService.Send("ON_SHOP_PRESSED", ShopState.GEMS, Origin.HUD_GEMS);
	}

	private void OnCoinsPressed()
	{
		m_messageService.Send("ON_SHOP_PRESSED", ShopState.COINS, Origin.HUD_COINS);
	}

	private void OnShopOffersPressed()
	{
		m_messageService.Send("ON_SHOP_PRESSED", ShopState.OFFERS, Origin.HUD_SHOP);
	}

	/// <summary>
	/// Sends no payload, while VIPMediator.HomePressed sends the same message with Origin.VIP, so a
	/// receiver may get either zero or one argument.
	/// </summary>
	private void OnBackPressed()
	{
		m_messageService.Send("ON_BACK_PRESSED");
	}

	private void OnSettingsPressed()
	{
		m_messageService.Send("ON_SETTINGS_PRESSED");
	}

	/// <summary>
	/// The value from UPDATE_XP is passed to UpdateLevel unchanged. It must be a boxed int, because
	/// a boxed long or float throws InvalidCastException on this unboxing.
	/// </summary>
	private void OnUpdateLevel(params object[] a_data)
	{
		int xp = (int)a_data[0];
		m_topContainer.UpdateLevel(xp);
	}

	private void OnUpdateCoins(params object[] a_data)
	{
		int coins = (int)a_data[0];
		m_topContainer.UpdateCoins(coins);
	}

	private void OnUpdateGems(params object[] a_data)
	{
		int jewels = (int)a_data[0];
		m_topContainer.UpdateJewels(jewels);
	}

	/// <summary>
	/// Expects exactly this order: back state, then leaderboard state, then vehicle/customise
	/// state, with the last two as ComponentState. A payload with fewer than three elements throws
	/// IndexOutOfRangeException.
	/// </summary>
	private void SetPanelHandler(params object[] a_data)
	{
		SettingsBackState backState = (SettingsBackState)a_data[0];
		ComponentState leaderboardState = (ComponentState)a_data[1];
		ComponentState vehicleCustomiseState = (ComponentState)a_data[2];

		// The container is activated before Set, so a SET_TOP_CONTAINER that follows a
		// HIDE_TOP_CONTAINER also makes the bar visible again.
		m_topContainer.gameObject.SetActive(true);

		m_topContainer.Set(backState, leaderboardState, vehicleCustomiseState);
	}

	private void HidePanelHandler(params object[] a_data)
	{
		m_topContainer.gameObject.SetActive(false);
	}

	private void ShowPanelHandler(params object[] a_data)
	{
		m_topContainer.gameObject.SetActive(true);
	}
}
