using AssetBundleManagement;
using UnityEngine;

/*
 * Class Name : GameplayCoordinator
 *
 * Description: Uses the State Pattern to handle Game Play
 *
 * Complex Functions:
 * Awake() - Sets up internal services
 * RunCompleteHandler() - Called when the level is complete, is the entry point from the mapGenerator finish line
 * OnEnable() - Subscribes to callbacks from components
 * OnDisable() - Unsubscribes from callbacks from components
 *  */

/// <summary>
/// Coordinator responsible for Game Play. It subscribes to events of major game components
/// (e.g. stackManager) and manages the flow of the game based on the gamestatemachine set up for game play
/// </summary>
public class GameplayCoordinator : MonoBehaviour
{
    [SerializeField] private WorkOrderRepository m_workOrderRepository;
    [SerializeField] private StackManager m_stackManager;
    [SerializeField] private MapGenerator m_mapGenerator;
    [SerializeField] private VehicleManager m_vehicleManager;
    [SerializeField] private BoosterManager m_powerupManager;
    [SerializeField] private LostPackageManager m_lostPackageManager;
    [SerializeField] private TransactionManager m_transactionManager;
    [SerializeField] private UpgradeManager m_upgradeManger;
    [SerializeField] private GameStateMachine m_gameStateMachine;
    [SerializeField] private CameraManager m_cameraManager;
    [SerializeField] private DistanceCounter m_distanceCounter;
    [SerializeField] private Timer m_runTimer;
    [SerializeField] private GamePlayManager m_gamePlayManager;
    [SerializeField] private CosmeticsManager m_cosmeticsManager;
    [SerializeField] private StackData m_stackRepository;
    [SerializeField] private ScrollingBackgroundGenerator m_scrollingBackgroundGenerator;
    [SerializeField] private MapDataRepository m_mapRepository;
    [SerializeField] private EnvironmentRepository m_environmentRepository;
    [SerializeField] private OrderBoardManager m_orderBoardManager;
    [SerializeField] private CharacterData m_characterData;

    private float m_currentStackFreezeSeconds;

    // Services
    private MessageService m_messageService;
    private GameConfigService m_gameConfigService;
    private GamePlayerService m_gamePlayerService;
    private AssetService m_assetService;

    private bool m_isGroupLoaded;
    private AssetLoader m_assetLoader;
    private AssetVendor m_assetVendor;
    private EnvironmentType m_activeEnvironment = EnvironmentType.JUNGLE;
    private bool m_isTutorialRunInitialised;
    private Coroutine m_gameOverWaitCoroutine;

    #region Initialisation

    /// <summary>
    /// Services are fetched here, so they must already be registered with the ServiceLocator before
    /// this component wakes.
    /// </summary>
    private void Awake()
    {
        // Get access to Message Service
        m_messageService = ServiceLocator.GetService<MessageService>();

        // Get access to Game Data Service
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();

        // Get access to Game Player Service
        m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();

        // Get acces to Asset Bundle Management Services
        m_assetLoader = ServiceLocator.GetService<AssetLoader>();
        m_assetVendor = ServiceLocator.GetService<AssetVendor>();

        // The fail zone arrives as a message rather than a component event, and this subscription
        // is made in Awake, not in the OnEnable/OnDisable pair below; OnDestroy removes it.
        m_messageService.Subscribe("ON_ENTER_FAIL_ZONE", FailZoneEnteredHandler);
    }

    private void Start()
    {
        SetInitialPlayerLevel();
    }

    /// <summary>
    /// A level below 1 means a fresh save, so it is raised to 1 and saved; returning players keep
    /// their level.
    /// </summary>
    private void SetInitialPlayerLevel()
    {
        // If the player is a returning player then we want them to be the correct player level not Level 1
        if (m_gamePlayerService.Data.PlayerLevel >= 1)
        {
            return;
        }

        // Ensure this is always level 1 at the start
        m_gamePlayerService.Data.PlayerLevel = 1;
        m_gamePlayerService.Save();
    }

    /// <summary>
    /// Only the resume call (a_isPaused false) acts, so a player coming back mid-run lands on the
    /// pause screen instead of driving straight on.
    /// </summary>
    private void OnApplicationPause(bool a_isPaused)
    {
        if (a_isPaused)
        {
            return;
        }

        if (m_gameStateMachine.CurrentState == GameState.GAME_PLAY
            || m_gameStateMachine.CurrentState == GameState.TUTORIAL_PLAY)
        {
            m_gameStateMachine.ChangeState(GameState.GAME_PAUSE, false);
        }
    }

    #endregion

    #region Message Handlers

    /// <summary>
    /// Called when the map generator sends a finish line event - determines whether the stack reached the place
    /// and then changes state
    /// </summary>
    public void RunCompleteHandler()
    {
        // The tutorial is checked first, so a tutorial finish always goes to TUTORIAL_COMPLETE
        // whatever the game over flag says.
        if (m_gameStateMachine.CurrentState == GameState.TUTORIAL_PLAY)
        {
            m_gameStateMachine.ChangeState(GameState.TUTORIAL_COMPLETE, false);
            return;
        }

        // A run that has already failed does not become a win when the vehicle rolls over the
        // line.
        if (m_gameStateMachine.CurrentState == GameState.GAME_FAIL)
        {
            return;
        }

        // Because the finish line is triggered as the vehicle goes through it, this method could be called
        // a few times - so we need to guard against that by making sure we are not already in the Game Complete
        // state
        if (!m_gamePlayManager.IsGameOverTriggered)
        {
            m_gameStateMachine.ChangeState(GameState.GAME_COMPLETE, false);
        }
    }

    #endregion

    /// <summary>
    /// FinishLine.OnRunComplete is a static event, so it keeps a reference to this coordinator
    /// until OnDisable removes the handler.
    /// </summary>
    private void OnEnable()
    {
        // Subscribe to Map Generator callbacks
        FinishLine.OnRunComplete += RunCompleteHandler;
        // Subscribe to Stack Manager callback
        m_stackManager.LastPackageHitFloor += LastPackageHitFloorHandler;
        // Subscribe to Vehicle Manager callbacks
        m_vehicleManager.Stopped += VehicleStoppedHandler;
        m_vehicleManager.UpsideDown += VehicleUpsideDownHandler;
        // Subscribe to Game State callback
        m_gameStateMachine.StateChange += StateChangeHandler;
    }

    private void OnDisable()
    {
        // Unsubscribe to MapGenerator callback
        FinishLine.OnRunComplete -= RunCompleteHandler;
        // Unsubscribe to Stack Manager callback
        m_stackManager.LastPackageHitFloor -= LastPackageHitFloorHandler;
        // Unsubscribe to Vehicle Manager callbacks
        m_vehicleManager.Stopped -= VehicleStoppedHandler;
        m_vehicleManager.UpsideDown -= VehicleUpsideDownHandler;
        // Unsubscribe to Game State callback
        m_gameStateMachine.StateChange -= StateChangeHandler;
    }

    private void OnDestroy()
    {
        m_messageService.Unsubscribe("ON_ENTER_FAIL_ZONE", FailZoneEnteredHandler);
    }

    #region Vehicle Helpers

    /// <summary>
    /// The vehicle coming to rest ends the run: after the tutorial finish it leads to the outro,
    /// and in any other state to the summary menu.
    /// </summary>
    private void VehicleStoppedHandler()
    {
        if (m_gameStateMachine.CurrentState == GameState.TUTORIAL_COMPLETE)
        {
            m_gameStateMachine.ChangeState(GameState.TUTORIAL_OUTRO, false);
            return;
        }

        m_gameStateMachine.ChangeState(GameState.MENU_SUMMARY, false);
    }

    /// <summary>
    /// Once the finish line is crossed, landing on the roof no longer counts against the player.
    /// </summary>
    private void VehicleUpsideDownHandler()
    {
        if (m_gameStateMachine.CurrentState == GameState.GAME_COMPLETE
            || m_gameStateMachine.CurrentState == GameState.TUTORIAL_COMPLETE)
        {
            return;
        }

        m_gamePlayManager.RoofRackHitGround();
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Guarded like the upside down handler so losses after the finish are ignored. If the vehicle
    /// lies on its roof, the loss is reported as the roof rack hitting the ground instead.
    /// </summary>
    private void LastPackageHitFloorHandler()
    {
        if (m_gameStateMachine.CurrentState == GameState.GAME_COMPLETE
            || m_gameStateMachine.CurrentState == GameState.TUTORIAL_COMPLETE)
        {
            return;
        }

        if (m_vehicleManager.IsUpsideDownOnTheRoad())
        {
            m_gamePlayManager.RoofRackHitGround();
        }
        else
        {
            m_gamePlayManager.LastPackageLost();
        }
    }

    /// <summary>
    /// Message handlers take params object[]; no data is read here.
    /// </summary>
    private void FailZoneEnteredHandler(params object[] a_data)
    {
        if (m_gameStateMachine.CurrentState == GameState.GAME_COMPLETE
            || m_gameStateMachine.CurrentState == GameState.TUTORIAL_COMPLETE)
        {
            return;
        }

        m_gamePlayManager.FailZoneEntered();
    }

    #endregion

    #region State Handling

    /// <summary>
    /// As the Game State changes - this updates components, lifecycle etc based on the state idea
    /// </summary>
    /// <param name="a_newState">The new state of the game</param>
    /// <exception cref="System.ArgumentOutOfRangeException">If we pass in a new state not handled by our switch statement</exception>
    private void StateChangeHandler(GameState a_newState)
    {
        // Every GameState value needs a case here, because any value without one throws. Empty
        // cases are states this coordinator leaves alone.
        switch (a_newState)
        {
            case GameState.LOAD:
                m_messageService.Send("SHOW_LOADING_PANEL", false);
                break;
            case GameState.TUTORIAL_INTRO:
                break;
            case GameState.TUTORIAL_LOAD:
                m_messageService.Send("SHOW_LOADING_PANEL", true);
                break;
            case GameState.TUTORIAL_READY:
                TutorialReadyState();
                break;
            case GameState.TUTORIAL_START:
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
                MenuWorkOrderSelectState();
                break;
            case GameState.MENU_VEHICLE_UPGRADE:
                break;
            case GameState.MENU_VEHICLE_COSMETICS:
                break;
            case GameState.MENU_BOOSTER_MACHINE:
                BoosterMachineState();
                break;
            case GameState.MENU_SHOP:
                break;
            case GameState.MENU_LEADERBOARD:
                break;
            case GameState.MENU_SETTINGS:
                break;
            case GameState.GAME_READY:
                GameReadyState();
                break;
            case GameState.GAME_COUNTDOWN:
                GameCountdownState();
                break;
            case GameState.GAME_PLAY:
                GamePlayState();
                break;
            case GameState.GAME_PAUSE:
                GamePauseState();
                break;
            case GameState.GAME_FAIL:
                GameFailState();
                break;
            case GameState.GAME_COMPLETE:
                GameCompleteState();
                break;
            case GameState.MENU_SUMMARY:
                MenuSummaryState();
                break;
            case GameState.VIP:
                break;
            case GameState.VIP_PASS:
                break;
            default:
                throw new System.ArgumentOutOfRangeException("a_newState", a_newState, null);
        }
    }

    /// <summary>
    /// Behaviour to be called when the Tutorial Ready state is entered
    /// </summary>
    private void TutorialReadyState()
    {
        // The first visit builds the whole map through InitiliseRun. A retry, with
        // m_isTutorialRunInitialised already set, only resets the vehicle and stack on the
        // existing map.
        ActivateGamePlayObjects();

        // Make sure the vehicle is not active yet - otherwise tutorial hand shows with wrong parameters
        m_vehicleManager.IsActive = false;
        m_vehicleManager.Reset();
        m_stackManager.Reset();

        // SetActiveWorkOrder must come before InitiliseRun, because CreateRun reads the work order
        // from m_gamePlayManager, not from its argument.
        WorkOrderData workOrderData = m_workOrderRepository.GetTutorialWorkOrder();
        m_gamePlayManager.SetActiveWorkOrder(workOrderData);

        if (m_isTutorialRunInitialised)
        {
            SetVehicleStack(workOrderData);
        }
        else
        {
            InitiliseRun(workOrderData);
        }
    }

    private void TutorialPlayState()
    {
        // Resume all major components
        m_mapGenerator.UnPause();
        m_vehicleManager.UnPause();
        m_stackManager.UnPause();
        // The stack is thawed against the vehicle only on tutorial play; GamePlayState does not
        // call ThawStack.
        m_stackManager.ThawStack(m_vehicleManager);
        m_scrollingBackgroundGenerator.UnPause();

        // Control is given last, after every component has been unpaused.
        m_vehicleManager.IsActive = true;
    }

    private void TutorialCompleteState()
    {
        // Adjust camera to finish
        m_cameraManager.SetRunComplete();
        m_vehicleManager.SetRunComplete();
    }

    private void TutorialOutroState()
    {
        DeActivateGamePlayObjects();
    }

    private void MenuWorkOrderSelectState()
    {
        DeActivateGamePlayObjects();
    }

    private void BoosterMachineState()
    {
        DeActivateGamePlayObjects();
    }

    /// <summary>
    /// Behaviour to be called when the game ready state is entered
    /// </summary>
    private void GameReadyState()
    {
        // When the environment changes, InitiliseRun only starts a group load and CreateRun runs
        // from its callback, so the steps after it need not wait for the map.
        ActivateGamePlayObjects();

        // Ensure the run timer is not running
        m_runTimer.Pause();

        // Get the current work order from the work order board
        WorkOrderData workOrderData = m_gamePlayManager.GetActiveWorkOrder();

        // Create a map from the work order data provided
         InitiliseRun(workOrderData);

        //vehicle generation
        m_cosmeticsManager.GenerateVehicleAtlas();

        m_scrollingBackgroundGenerator.UnPause();
    }

    /// <summary>
    /// Behaviour to be called when the game countdown state is entered
    /// </summary>
    private void GameCountdownState()
    {
        // Make sure the vehicle is not active yet - otherwise it can start to slide off when the map is generated
        m_vehicleManager.IsActive = false;

        // The target comes from the map built during GAME_READY, so it is read here rather than
        // earlier.
        m_distanceCounter.TargetPosition = m_mapGenerator.GetRunEndPosition();
    }

    /// <summary>
    /// Behaviour to be called when enter the game play state
    /// </summary>
    private void GamePlayState()
    {
        // Resume all major components
        m_mapGenerator.UnPause();
        m_vehicleManager.UnPause();
        m_stackManager.UnPause();
        m_scrollingBackgroundGenerator.UnPause();

        m_vehicleManager.IsActive = true;

        // Update Lost Package lock state
        m_lostPackageManager.UpdateLockState();
        m_lostPackageManager.SpawnLostPackage();
    }

    /// <summary>
    /// Behaviour to be called when we enter the paused state
    /// </summary>
    private void GamePauseState()
    {
        // Pause all the major components
        m_mapGenerator.Pause();
        m_vehicleManager.Pause();
        m_stackManager.Pause();
        m_scrollingBackgroundGenerator.Pause();
    }

    /// <summary>
    /// Control is taken away, and the failure is logged with zero packages delivered and no lost or
    /// special package credited.
    /// </summary>
    private void GameFailState()
    {
        m_vehicleManager.Pause();
        m_stackManager.Pause();
        m_scrollingBackgroundGenerator.Pause();
        m_vehicleManager.IsActive = false;

        AnalyticsHelper.Instance.LogWorkOrderComplete(m_gamePlayManager.GetActiveWorkOrder(), m_stackManager,
            m_gameConfigService,
            m_powerupManager, m_runTimer, AnalyticsHelper.LastFailResult, 0,
            false, false, m_gamePlayManager.HasSpecialPackage, AnalyticsHelper.IsRewardedAdWatched, m_vehicleManager);
    }

    /// <summary>
    /// Behaviour to be called when the game complete state is entered
    /// </summary>
    private void GameCompleteState()
    {
        // Adjust camera to finish
        m_cameraManager.SetRunComplete();
        m_vehicleManager.SetRunComplete();

        // Only a positive counter is decremented, so the stored value never goes below zero.
        if (m_gamePlayerService.Data.SpecialPackageCounter > 0)
        {
            m_gamePlayerService.Data.SpecialPackageCounter--;
            m_gamePlayerService.Save();
        }

        AnalyticsHelper.Instance.LogWorkOrderComplete(m_gamePlayManager.GetActiveWorkOrder(), m_stackManager,
            m_gameConfigService,
            m_powerupManager, m_runTimer, RunResult.WIN, m_gamePlayManager.PackagesDeliveredAmount,
            m_gamePlayManager.IsLostPackageFound,
            m_gamePlayManager.IsSpecialPackageDelivered, m_gamePlayManager.HasSpecialPackage, 
            AnalyticsHelper.IsRewardedAdWatched, m_vehicleManager);
    }

    /// <summary>
    /// Behaviour to be called when the menu summary state is entered
    /// </summary>
    private void MenuSummaryState()
    {
        // Stop controlling the vehicle
        m_vehicleManager.IsActive = false;
    }

    #endregion

    #region Transitions

    /// <summary>
    /// The same four objects are switched on here and off in DeActivateGamePlayObjects; the two
    /// lists must stay in step.
    /// </summary>
    private void ActivateGamePlayObjects()
    {
        m_mapGenerator.gameObject.SetActive(true);
        m_vehicleManager.gameObject.SetActive(true);
        m_stackManager.gameObject.SetActive(true);
        m_cameraManager.gameObject.SetActive(true);
    }

    private void DeActivateGamePlayObjects()
    {
        m_vehicleManager.gameObject.SetActive(false);
        m_mapGenerator.gameObject.SetActive(false);
        m_stackManager.gameObject.SetActive(false);
        m_cameraManager.gameObject.SetActive(false);
    }

    /// <summary>
    /// The argument is used only for its environment. A new environment unloads the old group, if
    /// one was loaded, and loads a group named after the lowercased enum, e.g. JUNGLE gives
    /// "jungle"; so does the first run, when no group is loaded yet. CreateRun then gets the load
    /// result. The same environment reuses the loaded assets and builds at once.
    /// </summary>
    private void InitiliseRun(WorkOrderData a_workOrderData)
    {
        if (!m_isGroupLoaded || m_activeEnvironment != a_workOrderData.EnvironmentType)
        {
            // Without this check, UnloadGroup could be asked for a group that was never loaded.
            if (m_isGroupLoaded)
            {
                // Unload last used environment assets
                m_assetLoader.UnloadGroup(m_activeEnvironment.ToString().ToLower());
            }
            // Set current environment type
            string currentType = a_workOrderData.EnvironmentType.ToString().ToLower();

            m_assetLoader.LoadGroup(currentType, CreateRun, null, null, AssetLoadType.LOCAL);
        }
        else
        {
            CreateRun(true);
        }
    }

    private void CreateRun(bool a_result)
    {
        // The load result drives both flags: a failed load means the next environment change skips
        // the unload and a tutorial retry rebuilds the map.
        m_isTutorialRunInitialised = m_isGroupLoaded = a_result;

        var workOrderData = m_gamePlayManager.GetActiveWorkOrder();
        // Recorded so the next InitiliseRun can tell whether the asset group must change.
        m_activeEnvironment = workOrderData.EnvironmentType;

        MapData mapData = m_mapRepository.GetMapDataByID(workOrderData.MapID);
        // Materials are pulled from the asset vendor here, so this must run after the
        // environment's group has loaded.
        EnvironmentData environmentData = GetEnvironmentData(workOrderData);
        Character character = m_characterData.GetCharacterByName(workOrderData.CharacterName);

        CharacterSpriteData characterSpriteData = new CharacterSpriteData()
        {
            CharacterSprite = character.Sprite,
            HouseSprite = character.HouseSprite
        };

        m_mapGenerator.Load(environmentData, mapData, characterSpriteData);

        SetVehicleStack(workOrderData);
    }

    /// <summary>
    /// The special package index stays -1 (none) unless the work order is on the order board and
    /// its slot holds a special package. Board index 2, for example, reads SlotData[2], so slots
    /// must share the board's indexing.
    /// </summary>
    private void SetVehicleStack(WorkOrderData a_workOrderData)
    {
        // Update upgrade levels
        SetVehicleUpgradeLevel(a_workOrderData);
        // The upgrade level is applied before the game play manager is reset.
        m_gamePlayManager.Reset();

        // Setup stack
        Stack stack = m_stackRepository.GetStackByID(a_workOrderData.StackID);
        int specialPackageIndex = -1;

        int workOrderIndex = m_orderBoardManager.GetWorkOrderIndexById(a_workOrderData.ID);

        if (workOrderIndex >= 0)
        {
            PlayerSlotData playerSlotData = m_gamePlayerService.Data.SlotData[workOrderIndex];
            specialPackageIndex = playerSlotData.HasSpecialPackage ? playerSlotData.SpecialPackageIndex : specialPackageIndex;
        }

        m_stackManager.SetupStack(stack, specialPackageIndex, false);

        // Sent last, so listeners only hear it once map and stack are both set up.
        m_messageService.Send("LOADING_COMPLETE");
    }

    #endregion

    #region Helpers

    /// <summary>
    /// Materials are looked up by fixed names, so they come from whichever environment group is
    /// currently loaded. ScrollingBackgroundsData needs at least two entries: index 0 takes the
    /// background and index 1 the midground.
    /// </summary>
    private EnvironmentData GetEnvironmentData(WorkOrderData a_workOrderData)
    {
        EnvironmentData environmentData = m_environmentRepository.GetEnvironmentByType(a_workOrderData.EnvironmentType);

        environmentData.FinishMaterial = m_assetVendor.Get<Material>(GameConstants.FINISH_MATERIAL_NAME);
        environmentData.StartMaterial = m_assetVendor.Get<Material>(GameConstants.START_MATERIAL_NAME);
        environmentData.FrontMaterial = m_assetVendor.Get<Material>(GameConstants.FRONT_MATERIAL_NAME);
        environmentData.TopMaterial = m_assetVendor.Get<Material>(GameConstants.TOP_MATERIAL_NAME);
        environmentData.FrontStartMaterial = m_assetVendor.Get<Material>(GameConstants.FRONT_START_MATERIAL_NAME);
        environmentData.PlatformMaterial = m_assetVendor.Get<Material>(GameConstants.PLATFORM_MATERIAL_NAME);
        environmentData.FrontWaterMaterial = m_assetVendor.Get<Material>(GameConstants.WATER_FRONT_MATERIAL_NAME);
        environmentData.TopWaterMaterial = m_assetVendor.Get<Material>(GameConstants.WATER_TOP_MATERIAL_NAME);

        environmentData.ScrollingBackgroundsData[0].Material = m_assetVendor.Get<Material>(GameConstants.BACKGROUND_MATERIAL_NAME);
        environmentData.ScrollingBackgroundsData[1].Material = m_assetVendor.Get<Material>(GameConstants.MIDGROUND_MATERIAL_NAME);

        return environmentData;
    }

    /// <summary>
    /// The upgrade level is set before the vehicle is unpaused, so the vehicle resumes with the
    /// work order's levels.
    /// </summary>
    private void SetVehicleUpgradeLevel(WorkOrderData a_workOrderData)
    {
        m_vehicleManager.SetUpgradeLevel(a_workOrderData);
        m_vehicleManager.UnPause();
    }

    #endregion
}
