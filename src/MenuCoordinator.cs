using UnityEngine;
using PriraRen.Skeleton.Argo;
using IxvoVia.DeepLinking;

/*
 * Class Name : MenuCoordinator
 *
 * Description: Uses the State Pattern to handle Menu actions
 *
 * Complex Functions:
 * Awake() - Sets up internal services
 * OnEnable() - Subscribes to callbacks from components
 * OnDisable() - Unsubscribes from callbacks from components
 *  */

/// <summary>
/// Coordinator responsible for interactions in menu's that are NOT part of the game play. 
/// It subscribes to major game components (e.g. the Gameplay manager) that control 
/// major transitions and coordinators the components responsible for menu actions 
/// (e.g. orderboardmanager), which route its remaining mistakenly long termed responsbilities 
/// to be broken into smaller components.
/// </summary>
public class MenuCoordinator : MonoBehaviour
{
    [SerializeField] private GameplayCoordinator m_gameplayCoordinator;
    [SerializeField] private VehicleManager m_vehicleManager;
    [SerializeField] private CosmeticsManager m_cosmeticsManager;
    [SerializeField] private TutorialManager m_tutorialManager;
    [SerializeField] private UpgradeManager m_upgradeManager;
    [SerializeField] private PopupConfiguration m_popupConfiguration;
    [SerializeField] private GameStateMachine m_gameStateMachine;
    [SerializeField] private DataConflictScreenLoader m_dataConfigScreenLoader;
    [SerializeField] private FacebookLogin m_facebookLogin;
    [SerializeField] private LootTableDataAsset m_lootTableData;
    [SerializeField] private EngineRpmSound m_engineRpmSound;

    private MessageService m_messageService;
    private GameConfigService m_gameConfigService;

    #region Initialisation

    private void Awake()
    {
        // Get access to Game Data Service
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
        // Get access to Message Service
        m_messageService = ServiceLocator.GetService<MessageService>();
    }

    /// <summary>
    /// The state machine is handed to UserPropertyEventHelper before the first state change. Deep
    /// links are told the game is ready only after that initial state has been set.
    /// </summary>
    private void Start()
    {
        UserPropertyEventHelper.Instance.GameStateMachine = m_gameStateMachine;
        ArgoManager.Instance.m_canRunValidation = true;

        SetInitialGameState();
        DeepLinkingManager.GameReady();
    }

    private void SetInitialGameState()
    {
        // Players who finished the story run open on the work order board; everyone else starts at
        // the tutorial intro.
        GameState gameState = m_tutorialManager.IsComplete(TutorialStep.STORY_RUN) ? GameState.MENU_WORKORDER_SELECT : GameState.TUTORIAL_INTRO;
        m_gameStateMachine.ChangeState(gameState, sendMessage:false);
    }

    #endregion

    #region Event Subscriptions

    private void OnEnable()
    {
        // Subscribe to Game State callback
        m_gameStateMachine.StateChange += StateChangeHandler;
        m_dataConfigScreenLoader.DataSelectionResolved += DataConflictResovedHandler;
        m_facebookLogin.LogginStateChanged += OnFacebookLoginStateChange;
    }

    private void OnDisable()
    {
        // Unsubscribe to Game State callback
        m_gameStateMachine.StateChange -= StateChangeHandler;
        m_dataConfigScreenLoader.DataSelectionResolved -= DataConflictResovedHandler;
        m_facebookLogin.LogginStateChanged -= OnFacebookLoginStateChange;
    }



    /// <summary>
    /// A login change refreshes whichever of the settings or leaderboard screens is open. These are
    /// separate states, so at most one of them refreshes.
    /// </summary>
    private void OnFacebookLoginStateChange(FacebookLoginStatus a_response)
    {
        if (m_gameStateMachine.CurrentState == GameState.MENU_SETTINGS)
        {
            m_messageService.Send("UPDATE_SETTINGS");
        }
            
        if (m_gameStateMachine.CurrentState == GameState.MENU_LEADERBOARD)
        {
            m_messageService.Send("SHOW_LEADERBOARD", LeaderboardTabs.WEEKLY);
        }

        // Only a successful login checks for the connect reward.
        if (a_response == FacebookLoginStatus.SUCCESS)
        {
            m_messageService.Send("CHECK_FB_CONNECT_REWARD", false);
        }
    }
    #endregion

    #region Message Handlers

    /// <summary>
    /// Runs once the player has picked between conflicting saves. The vehicle atlas is rebuilt from
    /// the chosen data before the board is shown.
    /// </summary>
    private void DataConflictResovedHandler()
    {
        //vehicle update
        m_cosmeticsManager.GenerateVehicleAtlas();

        //Open workorder selection screen
        m_gameStateMachine.ChangeState(GameState.MENU_WORKORDER_SELECT, true);
        // Sent after ChangeState, whose handler sends this message with the opposite flags, so
        // this call comes second.
        m_messageService.Send("WORKORDER_SELECT_STATE", false, true);

        //Open giveaway dialog if player has not yet unlocked this reward
        m_messageService.Send("CHECK_FB_CONNECT_REWARD", true);

        //restore purchase message
        m_messageService.Send("ON_RESTORE_PURCHASE", false);
    }

    #endregion

    #region State Handling

    private void ShowTutorialTip()
    {
        m_tutorialManager.ShowOrderBoardTipPopup();
        m_tutorialManager.ShowOrderDeliveryTip();
        m_tutorialManager.ShowOrderSpecialTip();
    }

    /// <summary>
    /// Depending on the game state we need to call different actions on components, as well as run certain block of logic
    /// </summary>
    /// <param name="a_newState">The new state of the game</param>
    /// <exception cref="System.ArgumentOutOfRangeException">If we pass in a new state not handled by our switch statement</exception>
    private void StateChangeHandler(GameState a_newState)
    {

        // Every GameState value needs a case, because any value without one throws. Empty cases
        // are states with no menu work.
        switch (a_newState)
        {
            case GameState.LOAD:
                break;
            case GameState.TUTORIAL_INTRO:
                break;
            case GameState.TUTORIAL_LOAD:
                break;
            case GameState.TUTORIAL_READY:
                break;
            case GameState.TUTORIAL_START:
                break;
            case GameState.TUTORIAL_PLAY:
                // The tutorial shows the same pedal HUD as a normal run, with the same vehicle and
                // engine sound.
                m_messageService.Send("SHOW_HUD_PEDALS", m_vehicleManager, m_engineRpmSound);
                break;
            case GameState.TUTORIAL_COMPLETE:
                m_messageService.Send("SHOW_HIDE_HUD_ANIMATION", true);
                break;
            case GameState.TUTORIAL_OUTRO:
                m_messageService.Send("HIDE_HUD_PANEL");
                break;
            case GameState.MENU_WORKORDER_SELECT:
                m_messageService.Send("MENU_SELECT_STATE");
                m_messageService.Send("WORKORDER_SELECT_STATE", true, false);
                m_messageService.Send("DETERMINE_SOCIAL_ENGAGEMENT_BUTTON");

                // Check if special orders and special board are locked or not. Then decide to lock or unlock.
                m_messageService.Send("SPECIAL_EVENT_WORK_ORDER_CHECKS");
                // Entering the board asks for every tip each time; TutorialManager decides which
                // of them appear.
                ShowTutorialTip();
                break;
            case GameState.MENU_VEHICLE_UPGRADE:

                // Upgrades and cosmetics share one panel and differ only in the screen tab passed.
                m_messageService.Send("UPDATE_UPGRADE_ITEMS_FOR_UPGRADE_PANEL", true, true);
                m_messageService.Send("MENU_COSMETICS_STATE", true, UpgradeCosmeticsScreen.VEHICLEUPGRADE);
                break;
            case GameState.MENU_VEHICLE_COSMETICS:

                m_messageService.Send("UPDATE_UPGRADE_ITEMS_FOR_UPGRADE_PANEL", true, true);
                m_messageService.Send("MENU_COSMETICS_STATE", true , UpgradeCosmeticsScreen.COSMETICS);
                break;
            case GameState.MENU_BOOSTER_MACHINE:
                m_messageService.Send("BOOSTER_MACHINE_STATE");
                break;
            case GameState.MENU_SHOP:
                m_messageService.Send("SHOP_STATE");
                break;
            case GameState.MENU_SETTINGS:
                m_messageService.Send("SETTINGS_STATE");
                break;
            case GameState.MENU_LEADERBOARD:
                m_messageService.Send("SHOW_LEADERBOARD", LeaderboardTabs.WEEKLY);
                break;
            case GameState.GAME_READY:
                // Should be started when new run state comes - without waiting confirmation of the pedals
                m_messageService.Send("SHOW_HUD_PEDALS", m_vehicleManager, m_engineRpmSound);
                m_messageService.Send("HIDE_MAIN_MENU");
                m_messageService.Send("HIDE_BOOSTER_MACHINE_PANEL");
                break;
            case GameState.GAME_COUNTDOWN:
                m_messageService.Send("COUNTDOWN_STATE");
                break;
            case GameState.GAME_PLAY:
                m_messageService.Send("GAME_PLAY_STATE");
                break;
            case GameState.GAME_PAUSE:
                m_messageService.Send("GAME_PAUSE_STATE");
                break;
            case GameState.GAME_FAIL:
                m_messageService.Send("GAME_FAIL_STATE");
                break;
            case GameState.GAME_COMPLETE:
                m_messageService.Send("GAME_COMPLETE_STATE");
                break;
            case GameState.MENU_SUMMARY:
                // The HUD is hidden before the summary screen is shown.
                m_messageService.Send("HIDE_HUD_PANEL");
                m_messageService.Send("MENU_SUMMARY_STATE", true);
                break;
            case GameState.VIP:
                break;
            case GameState.VIP_PASS:
                break;
            default:
                throw new System.ArgumentOutOfRangeException("a_newState", a_newState, null);
        }
    }

    #endregion
}
