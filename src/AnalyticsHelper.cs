/*
 * Turns each analytics call into one Unity console line, "[Analytics] NAME: v1, v2, ...", through
 * the private Log method. The typed methods each pick a fixed event name and the values worth
 * keeping, while LogEvent takes an EventName and an optional key/value dictionary. The shared
 * Instance holds no state, so calls can come in any order. The two static flags sit beside it and
 * no method here reads them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Analytics facade. There is no analytics service here: every call logs its event name and
/// values.
/// </summary>
public class AnalyticsHelper
{
	#region Enums

	public enum EventName
	{
		SCREEN_RESULTS,
		SOCIAL_SHARE
	}

	public enum ScreenName
	{
		CONTINUE,
		FAIL,
		GAMEPLAY,
		GAMEPLAY_LOOTBOX_OPEN,
		PAUSE,
		TUTORIAL_GAMEPLAY
	}

	public enum SocialType
	{
		DALMETOR_FACEBOOK,
		DALMETOR_TWITTER,
		ELVEDOR_FACEBOOK
	}

	public enum OnboardingStep
	{
		START,
		FIRST_DELIVERY_COMPLETE,
		SECOND_DELIVERY_COMPLETE,
		THIRD_DELIVERY_COMPLETE,
		LEVEL_UP,
		BOOSTER_MACHINE_UNLOCKED
	}

	public enum ChallengeType
	{
		XMAS_DELIVERY
	}

	public enum ChallengeState
	{
		STARTED,
		COMPLETE,
		FAILED
	}

	#endregion

	#region Public variables

	/// <summary>
	/// One shared instance, created when the class is first used; the class has no instance fields,
	/// so any instance would log the same.
	/// </summary>
	public static AnalyticsHelper Instance { get; } = new AnalyticsHelper();

	/// <summary>
	/// Set when the player tries to share the run result; cleared when the results screen is left.
	/// </summary>
	public static bool IsShareAttempt;
	/// <summary>
	/// Set when a rewarded ad was watched during the current run.
	/// </summary>
	public static bool IsRewardedAdWatched;

	public static RunResult LastFailResult { get; }

	#endregion

	#region Events

	/// <summary>
	/// Each pair becomes "key=value" in the dictionary's enumeration order, and a null or empty
	/// dictionary logs just the name; SCREEN_RESULTS with {"score": 5} prints "[Analytics]
	/// SCREEN_RESULTS: score=5".
	/// </summary>
	public void LogEvent(EventName a_event, Dictionary<string, object> a_parameters = null)
	{
		List<string> t_values = new List<string>();
		if (a_parameters != null)
		{
			foreach (KeyValuePair<string, object> t_pair in a_parameters)
			{
				t_values.Add(t_pair.Key + "=" + t_pair.Value);
			}
		}
		Log(a_event.ToString(), t_values.ToArray());
	}

	public void UpdateScreen(ScreenName a_screen)
	{
		Log("SCREEN", a_screen);
	}

	public void LogSocialPress(Origin a_origin, SocialType a_type)
	{
		Log("SOCIAL_PRESS", a_origin, a_type);
	}

	public void LogEmailSupport(Origin a_origin)
	{
		Log("EMAIL_SUPPORT", a_origin);
	}

	public void LogNewsletterSignup(Origin a_origin)
	{
		Log("NEWSLETTER_SIGNUP", a_origin);
	}

	public void LogOnboardingStep(OnboardingStep a_step)
	{
		Log("ONBOARDING_STEP", a_step);
	}

	public void LogLootOpen(LootBoxType a_type, Origin a_origin)
	{
		Log("LOOT_OPEN", a_type, a_origin);
	}

	public void LogLevelUp(UpgradeUIDataItem a_item)
	{
		Log("LEVEL_UP", a_item.UnlockLevel, a_item.GoldCost, a_item.TokenCostPerType);
	}

	public void LogBoosterPurchased(BoosterType a_type, BoosterMachineButtonType a_buttonType)
	{
		Log("BOOSTER_PURCHASED", a_type, a_buttonType);
	}

	public void LogRewardedAdTapped(string a_zone)
	{
		Log("REWARDED_AD_TAPPED", a_zone);
	}

	public void LogRewardedAdComplete(string a_zone)
	{
		Log("REWARDED_AD_COMPLETE", a_zone);
	}

	public void LogChallenge(ChallengeType a_type, ChallengeState a_state, int a_timeRemaining, int a_boxesRequired)
	{
		// Enums print by name, so LogChallenge(XMAS_DELIVERY, STARTED, 30, 5) writes "[Analytics]
		// CHALLENGE: XMAS_DELIVERY, STARTED, 30, 5".
		Log("CHALLENGE", a_type, a_state, a_timeRemaining, a_boxesRequired);
	}

	public void LogIAPStart(GCGameItemBase a_item, string a_priceString, Origin a_origin, float? a_price, string a_currencyCode)
	{
		// Only ItemID is taken from a_item, so a null item throws before anything is logged.
		Log("IAP_START", a_item.ItemID, a_priceString, a_origin, a_price, a_currencyCode);
	}

	public void LogIAPVerified(GCGameItemBase a_item, string a_priceString, string a_receiptValidationState, Origin a_origin, float? a_price, string a_currencyCode)
	{
		Log("IAP_VERIFIED", a_item.ItemID, a_priceString, a_receiptValidationState, a_origin, a_price, a_currencyCode);
	}

	public void LogWorkOrderInteraction(WorkOrderData a_workOrder, CosmeticsManager a_cosmeticsManager, InteractionType a_interaction, bool a_hasSpecialPackage)
	{
		// a_cosmeticsManager is not read; the work order is logged by its ID alone.
		Log("WORK_ORDER_INTERACTION", a_workOrder.ID, a_interaction, a_hasSpecialPackage);
	}

	/// <summary>
	/// Only the plain values are logged; the managers are not read.
	/// </summary>
	public void LogWorkOrderComplete(WorkOrderData a_workOrder, StackManager a_stackManager, GameConfigService a_gameConfigService,
		BoosterManager a_boosterManager, Timer a_runTimer, RunResult a_result, int a_packagesDelivered, bool a_isLostPackageFound,
		bool a_isSpecialPackageDelivered, bool a_hasSpecialPackage, bool a_isRewardedAdWatched, VehicleManager a_vehicleManager)
	{
		Log("WORK_ORDER_COMPLETE", a_workOrder.ID, a_result, a_packagesDelivered, a_isLostPackageFound,
			a_isSpecialPackageDelivered, a_hasSpecialPackage, a_isRewardedAdWatched);
	}

	#endregion

	/// <summary>
	/// Values are joined with ", " from their string forms, so each method's argument order is the
	/// order the values appear in the line.
	/// </summary>
	private void Log(string a_event, params object[] a_values)
	{
		Debug.Log("[Analytics] " + a_event + ": " + string.Join(", ", a_values));
	}
}
