using System;
using AssetBundleManagement;
using AssetBundleManagement.ConfigData;
using UnityEngine;

/*
 * Class Name : TutorialCoordinator
 *
 * Description: Uses the State Pattern to handler Tutorial events
 * 
 * Complex Functions:
 * Awake() - Gets access to internal services
 * OnEnable() - Subscribes to callbacks from components
 * OnDisable() - Unsubscribes from callbacks from components
 *  */

/// <summary>
/// Coordinator responsible for Tutorial interactions. It subscribes to major game components
/// (e.g. tutorialManager) that control major transitions and coordinates the components responsible 
/// for certain tutorial moments (e.g. lostpackage manager).
/// </summary>
public class TutorialCoordinator : MonoBehaviour
{
    [SerializeField] private GameplayCoordinator m_gameplayCoordinator;
    [SerializeField] private CameraManager m_cameraManager;
    [SerializeField] private VehicleManager m_vehicleManager;
    [SerializeField] private EngineRpmSound m_engineRpmSound;
    [SerializeField] private LostPackageManager m_lostPackageManager;
    [SerializeField] private TutorialManager m_tutorialManager;
    [SerializeField] private GameStateMachine m_gameStateMachine;
    [SerializeField] private UpgradeManager m_upgradeManager;
    [SerializeField] private LevelupRewardData m_levelupRewardData;
    [SerializeField] private AssetBundleGroup m_tutorialAssetBundleGroup;

    private DeliverySuccessUIDataItem m_deliverySuccessItem;
	
	private MessageService m_messageService;
    private GameConfigService m_gameConfigService;
    private GameBalanceService m_gameBalanceService;
    private GamePlayerService m_gamePlayerService;
    private AssetLoader m_assetLoader;

    #region Initialisation

    /// <summary>
    /// The message service is fetched last, inside SubscribeMessageService; that method only
    /// fetches it and subscribes nothing.
    /// </summary>
    private void Awake()
    {
        // Get access to Game Balance Services
        m_gameBalanceService = ServiceLocator.GetService<GameBalanceService>();

        // Get access to Game Data Service
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();

        // Get access to Game Player Service
        m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();
        // Get acces to Asset Bundle Management Services
        m_assetLoader = ServiceLocator.GetService<AssetLoader>();

        SubscribeMessageService();
    }

    private void SubscribeMessageService()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
    }

    #endregion

    #region Event Subscriptions

    private void OnEnable()
    {
        // Subscribe to Game State callback
        m_gameStateMachine.StateChange += StateChangeHandler;
        // Subscribe to tutorial events
        m_tutorialManager.TutorialStoryRunOkayPressed += TutorialStartPressedHandler;
        m_tutorialManager.TutorialRequestPressed += TutorialRequestPressedHandler;
        m_tutorialManager.TutorialLostPackagePressed += TutorialLostPackagePressedHandler;
        m_tutorialManager.TutorialShopPressed += TutorialShopPressedHandler;
        m_tutorialManager.TutorialUpgradesPressed += TutorialUpgradesPressedHandler;
    }

    private void OnDisable()
    {
        // Unsubscribe to Game State callback
        m_gameStateMachine.StateChange -= StateChangeHandler;

        // Unsubscribe tutorial events
        m_tutorialManager.TutorialStoryRunOkayPressed -= TutorialStartPressedHandler;
        m_tutorialManager.TutorialRequestPressed -= TutorialRequestPressedHandler;
        m_tutorialManager.TutorialLostPackagePressed -= TutorialLostPackagePressedHandler;
        m_tutorialManager.TutorialShopPressed -= TutorialShopPressedHandler;
        m_tutorialManager.TutorialUpgradesPressed -= TutorialUpgradesPressedHandler;
    }

    #endregion

    #region Tutorial Event Handlers

    private void TutorialUpgradesPressedHandler()
    {
        m_gameStateMachine.ChangeState(GameState.MENU_VEHICLE_UPGRADE, false);
    }

    private void TutorialShopPressedHandler()
    {
        m_messageService.Send("ON_SHOP_PRESSED", ShopState.LOOT_BOXES, Origin.TUTORIAL);
    }

    private void TutorialLostPackagePressedHandler()
    {
    }

    /// <summary>
    /// Grants one lost package slot item and then refreshes the lock state, so the slot shows as
    /// unlocked straight away.
    /// </summary>
    private void TutorialRequestPressedHandler()
    {
        string resourceString = m_gameConfigService.GameConfig.LostPackageSlot.m_itemID;
        m_gameConfigService.GameItemConfig.PurchaseItem(resourceString, null, 1, true, true, false, Origin.NONE);
        m_lostPackageManager.UpdateLockState();
    }

    private void TutorialStartPressedHandler()
    {
        // Progress the game onto starting the tutorial
        m_gameStateMachine.ChangeState(GameState.TUTORIAL_PLAY, false);
    }

    #endregion

    #region State Handling

    /// <summary>
    /// Depending on the game state we need to call different actions on components, as well as run certain block of logic
    /// </summary>
    /// <param name="a_newState">The new state of the game</param>
    private void StateChangeHandler(GameState a_newState)
    {
        // Hide Tutorial gameplay Tip each time game state is changed.
        m_messageService.Send("HIDE_TUTORIAL_TIP");

        // There is no default case, so states not listed here are ignored rather than throwing as
        // in the other coordinators.
        switch (a_newState)
        {
            case GameState.LOAD:
                break;
            case GameState.TUTORIAL_INTRO:
                TutorialIntroState();
                break;
            case GameState.TUTORIAL_LOAD:
                break;
            case GameState.TUTORIAL_START:
                TutorialStartState();
                break;
            case GameState.TUTORIAL_PLAY:
                TutorialPlayState();
                break;
            case GameState.TUTORIAL_COMPLETE:
                TutorialCompleteState();
                break;
            case GameState.TUTORIAL_OUTRO:
                TutorialOutroState();
                break;
            case GameState.MENU_WORKORDER_SELECT:
                // Reaching the work order board ends any tutorial, so its asset bundle group is
                // freed here.
                RemoveTutorialGroupAssetBundle();
                break;
            case GameState.MENU_VEHICLE_UPGRADE:
                MenuVehicleUpgradeState();
                break;
            case GameState.MENU_VEHICLE_COSMETICS:
                MenuVehicleCosmeticsState();
                break;
            case GameState.MENU_BOOSTER_MACHINE:
                MenuBoosterMachineState();
                break;
            case GameState.MENU_SHOP:
                break;
            case GameState.MENU_LEADERBOARD:
                break;
            case GameState.GAME_COUNTDOWN:
                break;
            case GameState.GAME_READY:
                break;
        }
    }

    private void RemoveTutorialGroupAssetBundle()
    {
        // Checked first, so later visits to the board do not unload a group that is already gone.
        if(m_assetLoader.GetCurrentLoadedAssetBundles().ContainsKey(m_tutorialAssetBundleGroup.Name))
        {
            m_assetLoader.UnloadGroup(m_tutorialAssetBundleGroup.Name);
        }
    }

    #endregion

    #region State Transition Handlers

    private void TutorialIntroState()
    {
        AnalyticsHelper.Instance.LogOnboardingStep(AnalyticsHelper.OnboardingStep.START);
		// Front end setup first
        m_messageService.Send("SHOW_TUTORIAL_INTRO", TutorialAnimationType.INTRO);
    }

    private void TutorialOutroState()
    {
        AnalyticsHelper.Instance.LogOnboardingStep(AnalyticsHelper.OnboardingStep.FIRST_DELIVERY_COMPLETE);
        // Front end setup first
        m_messageService.Send("SHOW_TUTORIAL_OUTRO", TutorialAnimationType.OUTRO);
    }

    /// <summary>
    /// IsRetryFromTutorial is set when the story run popup shows and cleared again on
    /// TUTORIAL_COMPLETE.
    /// </summary>
    private void TutorialStartState()
    {
        m_tutorialManager.ShowStoryRunPopup();
        m_tutorialManager.IsRetryFromTutorial = true;
    }

    private void TutorialPlayState()
    {
        // Show navigation chevrons
        m_messageService.Send("SHOW_HUD_PEDALS", m_vehicleManager, m_engineRpmSound);

        // Report we are entering the tutorial
        AnalyticsHelper.Instance.UpdateScreen(AnalyticsHelper.ScreenName.TUTORIAL_GAMEPLAY);
    }

    private void TutorialCompleteState()
    {
        m_tutorialManager.IsRetryFromTutorial = false;
    }

    private void MenuVehicleUpgradeState()
    {
        // Show the upgrades tip once we are in the vehicle upgrade screen
        m_messageService.Send("SET_LEVEL_UP_TIP_ACTIVE", true);
    }

    private void MenuVehicleCosmeticsState()
    {
        // Hide the upgrades tip once we are in the vehicle cosmetics screen
        m_messageService.Send("SET_LEVEL_UP_TIP_ACTIVE", false);
    }

    /// <summary>
    /// The booster tip only shows once the player's level has unlocked the booster machine.
    /// </summary>
    private void MenuBoosterMachineState()
    {
        int playerLevel = m_gamePlayerService.GetPlayerLevel();
        if (m_levelupRewardData.IsBoosterMachineAvalable(playerLevel))
        {
            m_tutorialManager.ShowBoosterTipPopup();
        }
    }

    #endregion
}
