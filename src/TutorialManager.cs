/*
 * Tracks onboarding progress by treating each tutorial step as a non-consumable game item: a step
 * counts as complete once its item is owned, and completing a step buys that item. Awake resolves
 * the services, builds the step-to-item map from the game config and prepares two generic popup
 * configs. Public Show methods check earlier steps before opening a popup through PopUpManager or
 * sending a SHOW_TUTORIAL_TIP message. This makes the tips unlock in order: board tip, delivery,
 * special delivery, then level up. Popup buttons call private handlers that mark steps complete,
 * chain to the next tip or raise the C# events for other systems.
 */
using UnityEngine;
using System.Collections.Generic;
using IxvoVia.PopupManager;
using System.Collections;

public class TutorialManager : MonoBehaviour
{
    public event System.Action TutorialStoryRunOkayPressed;
    public event System.Action TutorialRequestPressed;
    public event System.Action TutorialLostPackagePressed;
    public event System.Action TutorialShopPressed;
    public event System.Action TutorialUpgradesPressed;

    [SerializeField] LocalisationData m_localisationData;

    /// <summary>
    /// SetComplete(STORY_RUN) resets this to false. Other code sets it.
    /// </summary>
    public bool IsRetryFromTutorial { get; set; }

    // PopUps
    PopUpConfig m_largePopUp;
    PopUpConfig m_largeOverlay;

    // GC Config
    GameConfigService m_gameConfigService;
    MessageService m_messageService;

    /// <summary>
    /// The map holds nine steps. A step missing from it makes SetComplete and IsComplete throw
    /// KeyNotFoundException.
    /// </summary>
    Dictionary<TutorialStep, string> m_tutorials; // TutorialStep / Item ID

    private void Awake()
    {
        // Services must be resolved before InitialiseItems, which reads the tutorial item IDs from
        // the game config.
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
        m_messageService = ServiceLocator.GetService<MessageService>();

        InitialiseItems();
        InitialisePopups();
    }

    /// <summary>
    /// Mark the Tutorial step as complete.
    /// </summary>
    /// <param name="a_tutorialComplete"></param>
    public void SetComplete(TutorialStep a_tutorialComplete)
    {
        // Only some steps log an onboarding analytics step, and the logged label can differ from
        // the step name. For example, ORDER_DELIVERY_TIP logs SECOND_DELIVERY_COMPLETE. Every
        // step, logged or not, then buys its item below.
        switch (a_tutorialComplete)
        {
            case TutorialStep.ORDER_DELIVERY_TIP:
                AnalyticsHelper.Instance.LogOnboardingStep(AnalyticsHelper.OnboardingStep.SECOND_DELIVERY_COMPLETE);
                break;
            case TutorialStep.ORDER_SPECIAL_DELIVERY:
                AnalyticsHelper.Instance.LogOnboardingStep(AnalyticsHelper.OnboardingStep.THIRD_DELIVERY_COMPLETE);
                break;
            case TutorialStep.LEVEL_UP:
                AnalyticsHelper.Instance.LogOnboardingStep(AnalyticsHelper.OnboardingStep.LEVEL_UP);
                break;
            case TutorialStep.BOOSTER_MACHINE:
                AnalyticsHelper.Instance.LogOnboardingStep(AnalyticsHelper.OnboardingStep.BOOSTER_MACHINE_UNLOCKED);
                break;
            case TutorialStep.STORY_RUN:
                IsRetryFromTutorial = false;
                break;
            default:
                break;
        }

        var itemID = m_tutorials[a_tutorialComplete];
        // Owning this item is exactly what IsComplete checks, so there is no separate completion
        // flag to keep in sync.
        PurchaseItem(itemID);
    }

    /// <summary>
    /// Check whether an individual tutorial step has been completed (via the UI).
    /// </summary>
    /// <param name="a_tutorialComplete"></param>
    public bool IsComplete(TutorialStep a_tutorialComplete)
    {
        var itemID = m_tutorials[a_tutorialComplete];
        return m_gameConfigService.GameItemConfig.IsItemOwned(itemID);
    }

    /// <summary>
    /// Check whether the game logic sees the tutorial as completed.
    /// </summary>
    public bool IsComplete()
    {
        // Returns true only when every mapped step is owned, including ORDER_SPECIAL_CLEARED and
        // SECOND_SPECIAL_DELIVERY. The loop keeps going after the first missing step instead of
        // stopping.
        var isComplete = true;
        foreach (var kvp in m_tutorials)
        {
            if (!IsComplete(kvp.Key))
            {
                isComplete = false;
            }
        }
        return isComplete;
    }

    /// <summary>
    /// Help for debugging purposes.
    /// </summary>
    public void ClearPreLevelTwoTutorials()
    {
        SetComplete(TutorialStep.LEVEL_UP);
        SetComplete(TutorialStep.ORDER_BOARD_TIP_POPUP);
        SetComplete(TutorialStep.ORDER_DELIVERY_TIP);
        SetComplete(TutorialStep.ORDER_SPECIAL_DELIVERY);
        SetComplete(TutorialStep.STORY_RUN);
    }

    public void ShowStoryRunPopup()
    {
        var config = new PopUpConfig();
        config.m_dressingType = PopupDressingType.TUTORIAL_STORY_RUN_POPUP;
        config.m_closingOptions = PopUpClosingOption.TAP_DECISION_BUTTONS;
        config.SetBodyText(m_localisationData.TutorialPopupFineStoryRun);
        config.m_priority = PopUpPriority.MEDIUM;
        // The OK button uses the second button slot. Pressing it only raises
        // TutorialStoryRunOkayPressed and does not mark STORY_RUN complete.
        config.m_secondButton = new PopUpButtonConfig(m_localisationData.TutorialButtonOkay, OnStoryOkayPressed, PopUpButtonColor.GREEN);
        PopUpManager.Instance.OpenPopUp(config);
    }

    public void ShowOrderBoardTipPopup()
    {
        if (!IsComplete(TutorialStep.ORDER_BOARD_TIP_POPUP))
        {
            var config = new PopUpConfig();
            config.m_dressingType = PopupDressingType.TUTORIAL_ORDER_BOARD_TIP;
            config.m_closingOptions = PopUpClosingOption.TAP_DECISION_BUTTONS;
            config.SetTitleText(m_localisationData.TutorialPopupDeliverPackages);
            config.SetBodyText(m_localisationData.TutorialPopupEarnCoins);
            config.m_priority = PopUpPriority.HIGH;
            config.m_secondButton = new PopUpButtonConfig(m_localisationData.TutorialButtonOkay, OnOrderBoardTipOkayPressed, PopUpButtonColor.GREEN);
            PopUpManager.Instance.OpenPopUp(config);
        }
    }

    public void ShowOrderDeliveryTip()
    {
        // The delivery tip waits until the board tip popup has been acknowledged.
        // OnOrderBoardTipOkayPressed calls this right after marking that step, so the tip follows
        // the popup at once.
        if (!IsComplete(TutorialStep.ORDER_DELIVERY_TIP) && IsComplete(TutorialStep.ORDER_BOARD_TIP_POPUP))
        {
            m_messageService.Send("SHOW_TUTORIAL_TIP", TutorialTip.ORDER_DELIVERY);
        }
    }

    public void ShowOrderSpecialTip()
    {
        // Shown only after the first delivery and before the first special delivery.
        if (IsComplete(TutorialStep.ORDER_DELIVERY_TIP) && IsComplete(TutorialStep.ORDER_BOARD_TIP_POPUP) && !IsComplete(TutorialStep.ORDER_SPECIAL_DELIVERY))
        {
            m_messageService.Send("SHOW_TUTORIAL_TIP", TutorialTip.ORDER_SPECIAL);
        }
    }

    public void ShowLevelUpTip()
    {
        // Both delivery steps must be complete, while the board tip step is not checked here.
        if (!IsComplete(TutorialStep.ORDER_DELIVERY_TIP) || !IsComplete(TutorialStep.ORDER_SPECIAL_DELIVERY))
        {
            return;
        }

        if (!IsComplete(TutorialStep.LEVEL_UP))
        {
            m_messageService.Send("SHOW_TUTORIAL_TIP", TutorialTip.UPGRADE_LEVEL);
        }
    }

    public void ShowBoosterTipPopup()
    {
        // Only one branch can run per call, because BOOSTER_MACHINE is marked only when the popup
        // button is pressed. An unseen machine step opens the popup, while a seen machine step
        // with no booster purchase completes the purchase step straight away.
        if (!IsComplete(TutorialStep.BOOSTER_MACHINE))
        {
            var config = new PopUpConfig();
            config.m_dressingType = PopupDressingType.TUTORIAL_BOOSTERS;
            config.m_closingOptions = PopUpClosingOption.TAP_DECISION_BUTTONS;
            config.SetTitleText(m_localisationData.TutorialPopupBoosterMachine);
            config.SetBodyText(m_localisationData.TutorialPopupCraftBoosters);
            config.m_priority = PopUpPriority.HIGH;
            config.m_secondButton = new PopUpButtonConfig(m_localisationData.TutorialButtonOkay, OnBoosterTipOkayPressed, PopUpButtonColor.GREEN);
            PopUpManager.Instance.OpenPopUp(config);
        }

        if (IsComplete(TutorialStep.BOOSTER_MACHINE) && !IsComplete(TutorialStep.BOOSTER_PURCHASE))
        {
            CompleteBoosterPurchaseTutorial();
        }
    }

    public void WorkOrderCompletedViaRun(bool a_isSepecialPackage)
    {
        // Completes at most one step per run: the first delivery of any package, then the first
        // special package, then a second special package. For example, a first run with a special
        // package marks only ORDER_DELIVERY_TIP, and the next special run marks
        // ORDER_SPECIAL_DELIVERY.
        if (!IsComplete(TutorialStep.ORDER_DELIVERY_TIP))
        {
            SetComplete(TutorialStep.ORDER_DELIVERY_TIP);
        }
        else if (IsComplete(TutorialStep.ORDER_DELIVERY_TIP) && !IsComplete(TutorialStep.ORDER_SPECIAL_DELIVERY) && a_isSepecialPackage)
        {
            SetComplete(TutorialStep.ORDER_SPECIAL_DELIVERY);
        }
        else if (!IsComplete(TutorialStep.SECOND_SPECIAL_DELIVERY) && a_isSepecialPackage)
        {
            SetComplete(TutorialStep.SECOND_SPECIAL_DELIVERY);
        }
    }

    public LootBoxType GetSpecialPackageType()
    {
        // Picks the box for the next special package from progress. It returns TUTORIAL_BOX after
        // the first delivery until the first special, then TUTORIAL_BOX_2 until the second
        // special, and SPECIAL_DELIVERY after that. Before any delivery, both checks fail, so it
        // also returns SPECIAL_DELIVERY.
        if (IsComplete(TutorialStep.ORDER_DELIVERY_TIP) && !IsComplete(TutorialStep.ORDER_SPECIAL_DELIVERY))
        {
            return LootBoxType.TUTORIAL_BOX;
        }
        else if (IsComplete(TutorialStep.ORDER_SPECIAL_DELIVERY) && !IsComplete(TutorialStep.SECOND_SPECIAL_DELIVERY))
        {
            return LootBoxType.TUTORIAL_BOX_2;
        }
        else
        {
            return LootBoxType.SPECIAL_DELIVERY;
        }
    }

    public void HideTips()
    {
        m_messageService.Send("SHOW_TUTORIAL_TIP", TutorialTip.NONE);
    }

    private void OnUpgradesPressed()
    {
        if (TutorialUpgradesPressed != null)
        {
            TutorialUpgradesPressed();
        }
    }

    private void OnShopPressed()
    {
        if (TutorialShopPressed != null)
        {
            TutorialShopPressed();
        }
    }

    private void OnStoryOkayPressed()
    {
        if (TutorialStoryRunOkayPressed != null)
        {
            TutorialStoryRunOkayPressed();
        }
    }

    private void OnOrderBoardTipOkayPressed()
    {
        SetComplete(TutorialStep.ORDER_BOARD_TIP_POPUP);
        ShowOrderDeliveryTip();
    }

    private void OnRequestPressed()
    {
        // The special delivery step is marked before TutorialRequestPressed is raised, so
        // listeners already see it as complete.
        SetComplete(TutorialStep.ORDER_SPECIAL_DELIVERY);
        if (TutorialRequestPressed != null)
        {
            TutorialRequestPressed();
        }
    }

    private void OnBoosterTipOkayPressed()
    {
        SetComplete(TutorialStep.BOOSTER_MACHINE);
        // Marking BOOSTER_MACHINE first lets the purchase tutorial start as soon as the popup
        // button is pressed.
        ShowBoosterPurchaseTutorial();
    }

    public void ShowBoosterPurchaseTutorial()
    {
        StartCoroutine(SetUpBoosterPurchaseTutorial());
    }

    IEnumerator SetUpBoosterPurchaseTutorial()
    {
        // Waiting for the end of the frame delays the BOOSTER_PURCHASE_TUTORIAL and tip messages
        // until the current frame has rendered.
        yield return new WaitForEndOfFrame();

        if (!IsComplete(TutorialStep.BOOSTER_PURCHASE))
        {
            m_messageService.Send("BOOSTER_PURCHASE_TUTORIAL", true);
            m_messageService.Send("SHOW_TUTORIAL_TIP", TutorialTip.BOOSTER_PURCHASE);
        }
    }

    public void CompleteBoosterPurchaseTutorial()
    {
        // The ownership guard turns repeat calls into no-ops, so the hide messages go out only on
        // the first completion.
        if (!IsComplete(TutorialStep.BOOSTER_PURCHASE))
        {
            SetComplete(TutorialStep.BOOSTER_PURCHASE);
            m_messageService.Send("HIDE_TUTORIAL_TIP");
            m_messageService.Send("BOOSTER_PURCHASE_TUTORIAL", false);
        }
    }

    private void InitialisePopups()
    {
        m_largePopUp = new PopUpConfig();
        m_largePopUp.m_dressingType = PopupDressingType.GENERIC_LARGE_POPUP;
        m_largePopUp.m_closingOptions = PopUpClosingOption.TAP_DECISION_BUTTONS;
        m_largePopUp.m_priority = PopUpPriority.MEDIUM;

        m_largeOverlay = new PopUpConfig();
        m_largeOverlay.m_dressingType = PopupDressingType.GENERIC_LARGE_OVERLAY;
        m_largeOverlay.m_closingOptions = PopUpClosingOption.TAP_DECISION_BUTTONS;
        m_largeOverlay.m_priority = PopUpPriority.MEDIUM;
    }

    private void PurchaseItem(string a_itemID)
    {
        // The cast requires each tutorial item ID to point at a non-consumable item. Any other
        // type throws InvalidCastException.
        var item = (GCNonConsumableGameItem)m_gameConfigService.GameItemConfig.GetItemData(a_itemID);
        m_gameConfigService.GameItemConfig.PurchaseNonConsumableItem(item);
    }

    private void InitialiseItems()
    {
        m_tutorials = new Dictionary<TutorialStep, string>();
        var tutorialItems = m_gameConfigService.GameConfig.TutorialItems;
        // Dictionary.Add throws on a duplicate key, so each step appears once. Steps left out here
        // cannot be queried.
        m_tutorials.Add(TutorialStep.STORY_RUN, tutorialItems.StoryRun.m_itemID);
        m_tutorials.Add(TutorialStep.ORDER_BOARD_TIP_POPUP, tutorialItems.OrderBoardTip.m_itemID);
        m_tutorials.Add(TutorialStep.ORDER_DELIVERY_TIP, tutorialItems.OrderDelivery.m_itemID);
        m_tutorials.Add(TutorialStep.ORDER_SPECIAL_DELIVERY, tutorialItems.OrderSpecial.m_itemID);
        m_tutorials.Add(TutorialStep.ORDER_SPECIAL_CLEARED, tutorialItems.SpecialCleared.m_itemID);
        m_tutorials.Add(TutorialStep.LEVEL_UP, tutorialItems.LevelUp.m_itemID);
        m_tutorials.Add(TutorialStep.SECOND_SPECIAL_DELIVERY, tutorialItems.SecondSpecial.m_itemID);
        m_tutorials.Add(TutorialStep.BOOSTER_MACHINE, tutorialItems.BoosterMachine.m_itemID);
        m_tutorials.Add(TutorialStep.BOOSTER_PURCHASE, tutorialItems.BoosterPurchase.m_itemID);
    }
}
