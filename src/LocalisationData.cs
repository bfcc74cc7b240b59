/*
 * A ScriptableObject asset of I2 Localization strings set in the editor; GameSceneInstaller
 * registers it, and WorkOrderSelectStateCommand passes it into order board slot generation.
 */
using I2.Loc;
using UnityEngine;

/// <summary>
/// Localised texts of adverts, popups and tutorial tips.
/// </summary>
public class LocalisationData : ScriptableObject
{
	public LocalizedString AdvertLoading;
	public LocalizedString NoAdvertSorry;
	public LocalizedString AdvertNotAvailable;

	public LocalizedString PopupQuitAppTitle;
	public LocalizedString PopupQuitAppDescription;
	public LocalizedString PopupButtonNo;
	public LocalizedString PopupButtonYes;

	/// <summary>
	/// All tutorial popups share this one Okay button text.
	/// </summary>
	public LocalizedString TutorialButtonOkay;
	public LocalizedString TutorialPopupDeliverPackages;
	public LocalizedString TutorialPopupEarnCoins;
	public LocalizedString TutorialPopupFineStoryRun;
	public LocalizedString TutorialPopupBoosterMachine;
	public LocalizedString TutorialPopupCraftBoosters;
}
