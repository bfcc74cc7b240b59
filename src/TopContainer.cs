/*
 * Owns the top bar's views: Set picks which buttons show, the Update methods write whole numbers
 * into the XP, coin and gem texts, and the public On methods raise one event each for whoever
 * listens. It holds no state between calls, so every call fully overwrites what it touches. The
 * shop, gems, coins and VIP controls are never hidden here.
 */
using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Top bar: XP, coins and gems, and the back/settings, leaderboard, vehicle/customise, shop and VIP
/// buttons. Presses are reported through C# events.
/// </summary>
public class TopContainer : MonoBehaviour
{
	[SerializeField]
	private GameObject m_backButton;
	[SerializeField]
	private GameObject m_settingsButton;
	[SerializeField]
	private GameObject m_leaderboardButton;
	[SerializeField]
	private GameObject m_vehicleCustomiseButtons;
	[SerializeField]
	private TextMeshProUGUI m_xpText;
	[SerializeField]
	private TextMeshProUGUI m_coinsText;
	/// <summary>
	/// The gem count, written by UpdateJewels.
	/// </summary>
	[SerializeField]
	private TextMeshProUGUI m_jewelsText;

	public event Action LeaderboardPressed;
	public event Action VehiclePressed;
	public event Action CustomisePressed;
	public event Action GemsPressed;
	public event Action CoinsPressed;
	public event Action ShopOffersPressed;
	public event Action BackPressed;
	public event Action SettingsPressed;
	public event Action VipPressed;

	/// <summary>
	/// HOME shows the back button and SETTINGS the settings button in its place.
	/// </summary>
	public void Set(SettingsBackState a_backState, ComponentState a_leaderboardState, ComponentState a_vehicleCustomiseState)
	{
		// Any SettingsBackState other than HOME and SETTINGS hides both buttons; the leaderboard
		// and vehicle/customise buttons show only for ComponentState.ON.
		m_backButton.SetActive(a_backState == SettingsBackState.HOME);
		m_settingsButton.SetActive(a_backState == SettingsBackState.SETTINGS);
		m_leaderboardButton.SetActive(a_leaderboardState == ComponentState.ON);
		m_vehicleCustomiseButtons.SetActive(a_vehicleCustomiseState == ComponentState.ON);
	}

	public void UpdateLevel(int a_xp)
	{
		// Shows the raw number, so 1250 appears as "1250", with no grouping or abbreviation.
		m_xpText.text = a_xp.ToString();
	}

	public void UpdateCoins(int a_coins)
	{
		m_coinsText.text = a_coins.ToString();
	}

	public void UpdateJewels(int a_jewels)
	{
		m_jewelsText.text = a_jewels.ToString();
	}

	#region Button Events

	public void OnLeaderboardPressed()
	{
		// Each On method checks for subscribers first, so a press with no listener does nothing
		// instead of throwing.
		if (LeaderboardPressed != null)
		{
			LeaderboardPressed.Invoke();
		}
	}

	public void OnVehiclePressed()
	{
		if (VehiclePressed != null)
		{
			VehiclePressed.Invoke();
		}
	}

	public void OnCustomisePressed()
	{
		if (CustomisePressed != null)
		{
			CustomisePressed.Invoke();
		}
	}

	public void OnGemsPressed()
	{
		if (GemsPressed != null)
		{
			GemsPressed.Invoke();
		}
	}

	public void OnCoinsPressed()
	{
		if (CoinsPressed != null)
		{
			CoinsPressed.Invoke();
		}
	}

	public void OnShopOffersPressed()
	{
		if (ShopOffersPressed != null)
		{
			ShopOffersPressed.Invoke();
		}
	}

	public void OnBackPressed()
	{
		if (BackPressed != null)
		{
			BackPressed.Invoke();
		}
	}

	public void OnSettingsPressed()
	{
		if (SettingsPressed != null)
		{
			SettingsPressed.Invoke();
		}
	}

	public void OnVipPressed()
	{
		if (VipPressed != null)
		{
			VipPressed.Invoke();
		}
	}

	#endregion
}
