/*
 * Everything happens in Awake, in two phases that must stay in this order. First every dependency
 * is registered with the DependencyContainer fetched from ServiceLocator; then each command is
 * constructed with its message name and that container. Commands read what they need from the
 * container in their constructors, as WorkOrderSelectStateCommand does, so a command built before
 * registration finishes would miss its dependencies. The command objects are not stored in any
 * field here.
 */
using AssetBundleManagement;
using UnityEngine;

/// <summary>
/// The game scene's installer: puts the boot's services and the scene's managers and data assets into the
/// DependencyContainer, then binds every command to its message. It wakes first in the scene, so the commands are
/// bound before MenuCoordinator.Start sets the first state.
/// </summary>
public class GameSceneInstaller : MonoBehaviour
{
	/// <summary>
	/// Scene objects set in the inspector; each is registered as it stands, so an unassigned one
	/// reaches Register as null.
	/// </summary>
	[SerializeField] private GameStateMachine m_gameStateMachine;
	[SerializeField] private BackButtonLogic m_backButtonLogic;
	[SerializeField] private BoosterLauncher m_boosterLauncher;
	[SerializeField] private BoosterMachineManager m_boosterMachineManager;
	[SerializeField] private BoosterManager m_boosterManager;
	[SerializeField] private CosmeticsManager m_cosmeticsManager;
	[SerializeField] private CosmeticsUILibrary m_cosmeticsUILibrary;
	[SerializeField] private CountdownTimer m_countdownTimer;
	[SerializeField] private EngineRpmSound m_engineRpmSound;
	[SerializeField] private FacebookLogin m_facebookLogin;
	[SerializeField] private GameOverManager m_gameOverManager;
	[SerializeField] private GamePlayManager m_gamePlayManager;
	[SerializeField] private LevelupRewardData m_levelupRewardData;
	[SerializeField] private LocalisationData m_localisationData;
	[SerializeField] private LootBoxManager m_lootBoxManager;
	[SerializeField] private LootTableDataAsset m_lootTableData;
	[SerializeField] private LostPackageManager m_lostPackageManager;
	[SerializeField] private NativeShareScreenShot m_nativeShareScreenShot;
	[SerializeField] private OrderBoardManager m_orderBoardManager;
	[SerializeField] private RunTimer m_runTimer;
	[SerializeField] private SettingsManager m_settingsManager;
	[SerializeField] private ShopManager m_shopManager;
	[SerializeField] private SocialEngagementManager m_socialEngagementManager;
	[SerializeField] private SpecialEventManager m_specialEventManager;
	[SerializeField] private StackManager m_stackManager;
	[SerializeField] private TransactionManager m_transactionManager;
	[SerializeField] private TutorialManager m_tutorialManager;
	[SerializeField] private UpgradeManager m_upgradeManager;
	[SerializeField] private VehicleManager m_vehicleManager;
	[SerializeField] private VipRewardUIItemBuilder m_vipRewardUIItemBuilder;
	[SerializeField] private WorkOrderRepository m_workOrderRepository;

	private void Awake()
	{
		// Fetched from ServiceLocator rather than created, so the boot scene, which wakes first,
		// must have registered the container and the five services read below.
		DependencyContainer t_container = ServiceLocator.GetService<DependencyContainer>();
		// Three kinds of entries: boot services from ServiceLocator, three UI builders created
		// fresh here and reachable only through the container, and this scene's serialized
		// objects.
		object[] t_dependencies =
		{
			ServiceLocator.GetService<MessageService>(), ServiceLocator.GetService<GameConfigService>(), ServiceLocator.GetService<GameBalanceService>(),
			ServiceLocator.GetService<GamePlayerService>(), ServiceLocator.GetService<AssetVendor>(),
			new LootUIItemBuilder(), new SpriteRepositoryController(), new UpgradeUIItemBuilder(),
			m_gameStateMachine, m_backButtonLogic, m_boosterLauncher, m_boosterMachineManager, m_boosterManager, m_cosmeticsManager,
			m_cosmeticsUILibrary, m_countdownTimer, m_engineRpmSound, m_facebookLogin, m_gameOverManager, m_gamePlayManager,
			m_levelupRewardData, m_localisationData, m_lootBoxManager, m_lootTableData, m_lostPackageManager, m_nativeShareScreenShot,
			m_orderBoardManager, m_runTimer, m_settingsManager, m_shopManager, m_socialEngagementManager, m_specialEventManager,
			m_stackManager, m_transactionManager, m_tutorialManager, m_upgradeManager, m_vehicleManager, m_vipRewardUIItemBuilder, m_workOrderRepository
		};
		// Each entry is registered by itself, with no name or type given alongside it.
		foreach (object t_dependency in t_dependencies)
		{
			t_container.Register(t_dependency);
		}

		// Commands start here; each gets its message name and the filled container, and no later
		// line touches it again.
		new BoosterMachineStateCommand("BOOSTER_MACHINE_STATE", t_container);
		new CosmeticsStateCommand("MENU_COSMETICS_STATE", t_container);
		new GameCountdownStateCommand("COUNTDOWN_STATE", t_container);
		new GamePlayStateCommand("GAME_PLAY_STATE", t_container);
		new GamePauseStateCommand("GAME_PAUSE_STATE", t_container);
		new GameFailStateCommand("GAME_FAIL_STATE", t_container);
		new GameCompleteStateCommand("GAME_COMPLETE_STATE", t_container);
		new LogInFacebookCommand("ON_FACEBOOK_LOGINOUT_PRESSED", t_container);
		new NativeShareScreenshotCommand("ON_NATIVE_SHARE_PRESSED", t_container);
		new NotEnoughGemsCommand("PLAYER_HAS_INSUFFICIENT_GEMS", t_container);
		// Message names come either as string literals or as AppMessages constants; both are
		// passed the same way, so a literal must match its sender's text exactly.
		new OpenLootBoxCommand(AppMessages.ON_OPEN_LOOT_BOX_PRESSED, t_container);
		new OpenNewsletterSignupCommand("ON_NEWSLETTER_SIGNUP", t_container);
		new OpenSocialEngagementCommand("OPEN_SOCIAL_PROMPT_OR_NOT", t_container);
		new PressedBackCommand("ON_BACK_PRESSED", t_container);
		new PressedFacebookLikeDalmeTorCommand("ON_FACEBOOK_LIKE_DALMETOR", t_container);
		new PurchaseShopItemCommand("ON_SHOP_BUY_PRESSED", t_container);
		new RestorePurchaseCommand("ON_RESTORE_PURCHASE", t_container);
		new UpgradePurchaseCommand("ON_UPGRADE_ITEM_PRESSED", t_container);
		// In AdvertTests, WATCH_ADVERT_TO_GET_POWERUP is sent with a WatchAdSuccess callback and a
		// CraftableBoosterDataItem.
		new WatchAdToGetPowerUpCommand("WATCH_ADVERT_TO_GET_POWERUP", t_container);
		// This command's Execute reads two values from the message data, so WORKORDER_SELECT_STATE
		// must be sent with at least two.
		new WorkOrderSelectStateCommand("WORKORDER_SELECT_STATE", t_container);
		new PlayRunCommand(AppMessages.ON_PLAY_RUN_PRESSED, t_container);
		new LaunchBoosterCommand(AppMessages.ON_LAUNCH_BOOSTER_PRESSED, t_container);
		new LoadingCloseFinishedCommand(AppMessages.LOADING_CLOSE_FINISHED, t_container);
		new LoadingOpenFinishedCommand(AppMessages.LOADING_OPEN_FINISHED, t_container);
		new LeaveDeliverySuccessCommand(AppMessages.ON_LEAVE_DELIVERY_SUCCESS_PRESSED, t_container);
		// ON_GO_POWERUP_PRESSED is the message BoosterMachineMediator sends when Go is pressed on
		// the booster machine panel.
		new PressedGoPowerupCommand(AppMessages.ON_GO_POWERUP_PRESSED, t_container);
		new WorkOrderTimerFinishedCommand(AppMessages.WORK_ORDER_TIMER_FINISHED, t_container);
		// In AdvertTests this message carries a slot index, 0 there.
		new WatchAdToDestroyWorkOrderCommand(AppMessages.ON_WATCH_AD_TO_DESTROY_WORK_ORDER_PRESSED, t_container);
		// Per AdvertTests, this ends with HIDE_GAME_OVER_PANEL one frame later and the
		// MENU_WORKORDER_SELECT state.
		new RefreshRunWatchAdGameOverCommand(AppMessages.ON_REFRESH_RUN_WATCH_AD_PRESSED, t_container);
		// Per AdvertTests, the loot advert sends ON_LOOT_BOX_REWARDED_AD_COMPLETE but leaves the
		// gem count unchanged.
		new PressedLootBoxWatchAdCommand(AppMessages.ON_LOOT_BOX_WATCH_AD_PRESSED, t_container);
		new PressedFacebookLikeBeanCommand(AppMessages.ON_FACEBOOK_LIKE_BEAN_PRESSED, t_container);
		new OpenTwitterCommand(AppMessages.ON_TWITTER_PRESSED, t_container);
		new OpenEmailFeedbackCommand(AppMessages.ON_EMAIL_FEEDBACK_PRESSED, t_container);
		new OpenEmailSupportCommand(AppMessages.ON_EMAIL_SUPPORT_PRESSED, t_container);
		new OpenMoreGamesCommand(AppMessages.ON_MORE_GAMES_PRESSED, t_container);
		new OpenPrivacyPolicyCommand(AppMessages.ON_PRIVACY_POLICY_PRESSED, t_container);
		new PressedFAQCommand(AppMessages.ON_FAQ_PRESSED, t_container);
		new LogInOutAndroidCommand(AppMessages.ON_GOOGLE_LOGINOUT_PRESSED, t_container);
		new IntroAnimationFinishedCommand(AppMessages.ON_INTRO_ANIMATION_FINISHED, t_container);
		new TutorialAnimationCompleteCommand(AppMessages.TUTORIAL_ANIMATION_COMPLETE, t_container);
		new UpdateWalletCommand(AppMessages.UPDATE_WALLET, t_container);
		new ChangeWorkOrderSelectStateCommand(AppMessages.ON_CHANGE_WORKORDER_SELECT_STATE, t_container);
		new UpdateUpgradeItemsCommand(AppMessages.UPDATE_UPGRADE_ITEMS_FOR_UPGRADE_PANEL, t_container);
		new EquipCosmeticCommand(AppMessages.ON_COSMETIC_ITEM_PRESSED, t_container);
		new SelectCosmeticTabCommand(AppMessages.ON_COSMETIC_TAB_PRESSED, t_container);
		new VipStateCommand(AppMessages.VIP_STATE, t_container);
		new VipPassStateCommand(AppMessages.VIP_PASS_STATE, t_container);
		new ClaimVipRewardCommand(AppMessages.REWARD_CLAIMED, t_container);
		new RetryRunCommand(AppMessages.ON_RETRY_RUN_PRESSED, t_container);
		new SavePowerupsWithGemsCommand(AppMessages.ON_SAVE_POWERUPS_GEM_PRESSED, t_container);
		new SavePowerupsWatchAdCommand(AppMessages.ON_SAVE_POWERUPS_WATCH_AD_PRESSED, t_container);
		new ShopPressedCommand(AppMessages.ON_SHOP_PRESSED, t_container);
		new ShopStateCommand("SHOP_STATE", t_container);
		new VehiclePressedCommand("ON_VEHICLE_PRESSED", t_container);
		// The one command type bound twice: both presses share MenuScreenPressedCommand and differ
		// only in the GameState passed as the third argument.
		new MenuScreenPressedCommand("ON_SETTINGS_PRESSED", t_container, GameState.MENU_SETTINGS);
		new MenuScreenPressedCommand("ON_LEADERBOARD_PRESSED", t_container, GameState.MENU_LEADERBOARD);
	}
}
