/*
 * Lists, per scene, the component types the host wakes, as two static Type arrays read in order;
 * nothing here creates objects or calls into them.
 */
using System;
using DalmeTor.StartUp;
using IxvoVia.Adverts;
using IxvoVia.DeepLinking;
using IxvoVia.PopupManager;

/// <summary>
/// The root component types of the two scenes, in the order Unity would wake them (the boot scene is loaded first).
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Boot scene types, woken before any of Game, which is why the game scene can fetch
	/// MessageService and other boot services from ServiceLocator in Awake.
	/// </summary>
	public static readonly Type[] Boot =
	{
		typeof(GCStartUpManager), typeof(GCManagersBootSequencer), typeof(MessageService), typeof(InitialiseLocalNotifications),
		typeof(NotificationManager), typeof(PopUpManager), typeof(AdvertManager)
	};

	/// <summary>
	/// GameSceneInstaller leads this list so its Awake fills the DependencyContainer and binds the
	/// commands before the mediators and coordinators after it wake.
	/// </summary>
	public static readonly Type[] Game =
	{
		typeof(GameSceneInstaller), typeof(AppMain), typeof(TransactionManager), typeof(TutorialManager), typeof(UpgradeManager),
		typeof(ShopManager), typeof(SocialEngagementManager), typeof(SpecialEventManager), typeof(BoosterMachineManager),
		typeof(TimerManager), typeof(MapGenerator), typeof(NativeShareScreenShot), typeof(FreeLootNotification),
		typeof(NotificationExitBehaviour), typeof(PlayerInput), typeof(BackButtonLogic), typeof(TopContainerMediator),
		typeof(SocialEngagementMediator), typeof(SpecialEventMediator), typeof(TutorialAnimationMediator),
		typeof(TutorialTipsMediator), typeof(UpgradesCosmeticsMediator), typeof(VehicleSkinMediator), typeof(VIPMediator),
		typeof(VipPassMediator), typeof(Bean_PopupAudioHandler), typeof(GameplayCoordinator), typeof(TutorialCoordinator),
		typeof(DeliverySuccessMediator), typeof(BoosterMachineMediator), typeof(BoosterHUDMediator), typeof(MenuCoordinator)
	};
}
