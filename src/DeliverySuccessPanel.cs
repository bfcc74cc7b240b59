/*
 * Runs the delivery-results screen. Populate loads one result record, and a chain of animation
 * callbacks then plays the coin count, gold bar, package stack and bonus animations in turn. The
 * intro animation event starts the coin helper, its finish fills the gold bar without the tip, and
 * the bar's callback starts the stack animation. Each spawn event either hands a package container
 * to SpawnPackage listeners or, after the last package, picks the bonus animation.
 * m_currentPackageIndex is shared by the spawn and package-trigger steps, and button presses are
 * passed out through the public events.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DeliverySuccessPanel : MonoBehaviour
{
    [SerializeField]
    private Image m_backgroundImage;

    [SerializeField]
    private TextMeshProUGUI m_coinsEarnedText;

    [SerializeField]
    private TextMeshProUGUI m_tipAmountText;

    [SerializeField]
    private GameObject m_extraCoins;

    [SerializeField]
    private GameObject m_lostBoxFound;

    [SerializeField]
    private StackDisplay m_stackDisplay;

    [SerializeField]
    private UpgradeProgressDisplay m_upgradeProgressDisplay;

    [SerializeField]
    private Image m_characterImage;

    [SerializeField]
    private GameObject m_homeButton;

    [SerializeField]
    private GameObject m_upgradesButton;

    [SerializeField]
    private GameObject m_specialPackageDeliveryButton;

    [SerializeField]
    private GameObject m_freeBoxButton;

    [SerializeField]
    List<TextMeshProUGUI> m_packagesValueAmount;

    [SerializeField]
    private DeliverysuccessSpriteData m_deliverysuccessSpriteData;

    [SerializeField]
    private Animator m_buttonAnimator;

    [SerializeField]
    GameObject[] m_coinParticles;

    [Header("Animation Helpers")]
    [SerializeField]
    private StackAnimationHelper m_stackAnimationHelper;

    [SerializeField]
    private CoinInformationAnimationHelper m_coinInformationAnimationHelper;

    [SerializeField]
    private DeliveryCompleteAnimationHelper m_deliveryCompleteAnimationHelper;

    /// <summary>
    /// Trigger names are hashed once here so each SetTrigger call avoids hashing the string again.
    /// </summary>
    private readonly int m_showHomeAnimation = Animator.StringToHash("Show Home Button");
    private readonly int m_showSpecialButtonAnimation = Animator.StringToHash("Special Button");

    /// <summary>
    /// Next package to animate; reset to zero by Populate, advanced by TriggerPackageAnimation and
    /// compared against the stack size in OnSpawnPackage.
    /// </summary>
    private int m_currentPackageIndex = 0;

    private bool m_isUpgradeReady;
    private DeliverySuccessUIDataItem m_deliverySuccessUIItemData;

    private bool m_isSpecialPackageDelivered;

    private bool m_showFreeLootBox;

    public event Action HomePressed;
    public event Action LootPressed;
    public event Action<UpgradeUIDataItem> UpgradePressed;
    public event Action FreeBoxPressed;
    public event Action SkipPressed;
    public event Action<StackPackageContainer> SpawnPackage;

    /// <summary>
    /// Helper callbacks are hooked only while the panel is enabled.
    /// </summary>
    private void OnEnable()
    {
        m_coinInformationAnimationHelper.OnCoinAmountShowFinished += OnCoinAmountShowFinished;
        m_coinInformationAnimationHelper.OnShowExtraCoinsAndLostboxFinished += OnShowExtraCoinsAndLostboxFinished;
        m_stackAnimationHelper.OnSpawnPackage += OnSpawnPackage;
    }

    private void OnDisable()
    {
        m_coinInformationAnimationHelper.OnCoinAmountShowFinished -= OnCoinAmountShowFinished;
        m_coinInformationAnimationHelper.OnShowExtraCoinsAndLostboxFinished -= OnShowExtraCoinsAndLostboxFinished;
        m_deliveryCompleteAnimationHelper.OnDeliveryCompleteFinished -= OnDeliveryCompleteFinished;
        m_stackAnimationHelper.OnSpawnPackage -= OnSpawnPackage;
    }

    /// <summary>
    /// Must run before any animation callback, since all of them read the record stored here.
    /// </summary>
    public void Populate(DeliverySuccessUIDataItem a_deliverySuccessItem, bool a_isPlayOpeningAnimation)
    {
        m_deliverySuccessUIItemData = a_deliverySuccessItem;

        m_currentPackageIndex = 0;

        m_backgroundImage.sprite = a_deliverySuccessItem.IsSpecialPackageStack ? m_deliverysuccessSpriteData.DeliverySpecialBackground : m_deliverysuccessSpriteData.DeliveryDefaultBackground;

        m_stackDisplay.PopulateStack(a_deliverySuccessItem.Stack, a_deliverySuccessItem.SpecialPackageIndex);

        // The coins and tip texts are only rewritten when the opening animation plays. In that
        // case the tip starts at zero and TriggerPackageAnimation counts it up; otherwise the
        // texts keep whatever they showed.
        if (a_isPlayOpeningAnimation)
        {
            m_coinsEarnedText.text = a_deliverySuccessItem.CoinsEarnedMinusTip.ToString();
        }

        if (a_isPlayOpeningAnimation)
        {
            m_tipAmountText.text = "" + 0;
        }

        m_extraCoins.SetActive(a_deliverySuccessItem.IsExtraCoinsActive);
        m_lostBoxFound.SetActive(a_deliverySuccessItem.IsLostPackageFound);

        m_upgradeProgressDisplay.PopulateItems(a_deliverySuccessItem.TokenCostPerType, a_deliverySuccessItem.TokensOwned);
        m_upgradeProgressDisplay.SetUpGoldBarText(a_deliverySuccessItem.GoldCost);

        // Without the opening animation the gold bar jumps straight to the final amount instead of
        // animating up from the amount without the tip.
        if (!a_isPlayOpeningAnimation) m_upgradeProgressDisplay.ForceGoldBarFill(a_deliverySuccessItem.GoldOwned, a_deliverySuccessItem.GoldCost);

        m_characterImage.sprite = a_deliverySuccessItem.CharacterSprite;

        m_isUpgradeReady = a_deliverySuccessItem.IsUpgradeReady;
        // The special-package button is only offered when the opening animation plays.
        m_isSpecialPackageDelivered = a_deliverySuccessItem.IsSpecialPackageDelivered && a_isPlayOpeningAnimation;

        m_showFreeLootBox = a_deliverySuccessItem.IsFreeLootBoxReady;

        // Restores the coin particles that OnLootPressed shrinks to zero scale.
        for (int i = 0; i < m_coinParticles.Length; i++) m_coinParticles[i].transform.localScale = new Vector3(1, 1, 1);


        SetPackagesValue();
        HideButtons();
        // Picks the leave button right away, so one of the four buttons is visible after every
        // Populate.
        OnDeliveryCompleteFinished();
    }


    public void AdjustGoldBar(int a_goldOwned, int a_goldCost)
    {
        m_upgradeProgressDisplay.ForceGoldBarFill(a_goldOwned, a_goldCost);
    }

    /// <summary>
    /// Every package value label shows the same per-package tip.
    /// </summary>
    void SetPackagesValue()
    {
        m_packagesValueAmount.ForEach(packageValue =>
        {
            packageValue.text = m_deliverySuccessUIItemData.CoinTip.ToString();
        });

    }

    /// <summary>
    /// Does nothing when no listener is attached. Otherwise it hides the buttons, raises the event
    /// and hides the coin particles by zero scale. It then shows the upgrade button if an upgrade
    /// is ready, with no animator trigger, or else the home button with its trigger.
    /// </summary>
    public void OnLootPressed()
    {
        if (LootPressed != null)
        {
            HideButtons();
            LootPressed();

            for (int i = 0; i < m_coinParticles.Length; i++) m_coinParticles[i].transform.localScale = new Vector3(0, 0, 0);

            if (m_deliverySuccessUIItemData.IsUpgradeReady)
            {
                m_upgradesButton.SetActive(true);
            }

            else
            {
                m_homeButton.SetActive(true);
                m_buttonAnimator.SetTrigger(m_showHomeAnimation);
            }
        }


    }

    public void OnHomePressed()
    {
         if (HomePressed != null)
        {
            HomePressed();
        }

    }

    public void OnUpgradePressed()
    {
        if (UpgradePressed != null)
        {
            UpgradePressed(m_upgradeProgressDisplay.UpgradeUIDataItem);
        }
    }

    public void OnFreeBoxPressed()
    {
        if (FreeBoxPressed != null)
        {
            FreeBoxPressed();
        }
    }

    public void OnSkipButtonPressed()
    {
        SkipPressed?.Invoke();
    }

    /// <summary>
    /// Plays the given trigger on the current package and advances the index; for delivered
    /// packages the tip text and gold bar each grow by one tip. With CoinTip 5 and three delivered
    /// packages, the third call shows 15 and fills the bar to GoldOwnedMinusTip + 15. Later,
    /// undelivered packages only animate.
    /// </summary>
    public void TriggerPackageAnimation(int a_animationTrigger)
    {
        m_stackAnimationHelper.ShowPackageAnimation(a_animationTrigger, m_currentPackageIndex++);

        if (m_currentPackageIndex <= m_deliverySuccessUIItemData.PackagesDeliveredAmount)
        {
            m_coinInformationAnimationHelper.PlayIncreaseTipAnimation();
            m_tipAmountText.text = "" + m_deliverySuccessUIItemData.CoinTip * m_currentPackageIndex;
            m_upgradeProgressDisplay.PopulateGoldBar(m_deliverySuccessUIItemData.GoldOwnedMinusTip + m_deliverySuccessUIItemData.CoinTip * m_currentPackageIndex, m_deliverySuccessUIItemData.GoldCost, true, null);
        }
    }

    /// <summary>
    /// Called by an animation event at the end of the intro; starts the results chain.
    /// </summary>
    public void MechAnimEvent_OnIntroAnimationFinished()
    {
        m_coinInformationAnimationHelper.ShowCoinAmountAnimation();
    }

    /// <summary>
    /// With the opening animation the bar starts from the gold before tips, so the per-package
    /// steps can add them; otherwise it shows the full owned amount.
    /// </summary>
    public void SetItems(UpgradeUIDataItem a_upgradeUIDataItem, bool isPlayOpeningAnimation)
    {
        m_upgradeProgressDisplay.UpgradeUIDataItem = a_upgradeUIDataItem;
        m_upgradeProgressDisplay.PopulateItems(a_upgradeUIDataItem.TokenCostPerType, a_upgradeUIDataItem.TokensOwned);
        m_upgradeProgressDisplay.PopulateGoldBar(isPlayOpeningAnimation ? m_deliverySuccessUIItemData.GoldOwnedMinusTip : m_deliverySuccessUIItemData.GoldOwned, a_upgradeUIDataItem.GoldCost, true, null);
    }

    void OnShowExtraCoinsAndLostboxFinished()
    {
        m_deliveryCompleteAnimationHelper.ShowDeliveryCompleteAnimation();
    }

    void OnShowDeliveryCompleteFinished()
    {
        m_deliveryCompleteAnimationHelper.ShowDeliveryCompleteAnimation();
    }

    /// <summary>
    /// Chooses one leave button by priority: special package, then upgrade, then free loot box,
    /// then home. Only the home button uses the home animator trigger.
    /// </summary>
    void OnDeliveryCompleteFinished()
    {
        if (m_isSpecialPackageDelivered)
        {
            m_specialPackageDeliveryButton.SetActive(true);
            m_buttonAnimator.SetTrigger(m_showSpecialButtonAnimation);
        }
        else if (m_isUpgradeReady)
        {
            m_upgradesButton.SetActive(true);
            m_buttonAnimator.SetTrigger(m_showSpecialButtonAnimation);
        }
        else if (m_showFreeLootBox)
        {
            m_freeBoxButton.SetActive(true);
            m_buttonAnimator.SetTrigger(m_showSpecialButtonAnimation);
        }
        else
        {
            m_homeButton.SetActive(true);
            m_buttonAnimator.SetTrigger(m_showHomeAnimation);
        }

    }

    private void HideButtons()
    {
        m_homeButton.SetActive(false);
        m_upgradesButton.SetActive(false);
        m_specialPackageDeliveryButton.SetActive(false);
        m_freeBoxButton.SetActive(false);
    }
    /// <summary>
    /// The gold bar first fills to the amount without the tip, and its completion callback starts
    /// the package stack.
    /// </summary>
    private void OnCoinAmountShowFinished()
    {
        m_upgradeProgressDisplay.PopulateGoldBar(m_deliverySuccessUIItemData.GoldOwnedMinusTip, m_deliverySuccessUIItemData.GoldCost, true, OnGoldBarFinishedAnimating);
    }

    private void OnGoldBarFinishedAnimating()
    {
        m_stackAnimationHelper.StartStackAnimation();
    }

    /// <summary>
    /// Runs on each spawn animation event. Once the index has reached the package count, the stack
    /// phase ends. Otherwise listeners get a container holding the trigger hashes, the current
    /// index, the totals and the display. No container is built when nobody listens.
    /// </summary>
    private void OnSpawnPackage(int[] a_animationTriggers)
    {
        if (m_currentPackageIndex >= m_deliverySuccessUIItemData.Stack.Packages.Count)
        {
            OnFinishedStackAnimation();
        }
        else if (SpawnPackage != null)
        {
            StackPackageContainer t_stackPackageContainer = new StackPackageContainer(a_animationTriggers,
                                                m_currentPackageIndex, m_deliverySuccessUIItemData.Stack.Packages.Count,
                                                m_deliverySuccessUIItemData.PackagesDeliveredAmount,
                                                m_stackDisplay, m_deliverySuccessUIItemData.Stack.Packages);

            SpawnPackage(t_stackPackageContainer);
        }
    }

    /// <summary>
    /// Stops the looping stack animation, then picks exactly one of four bonus animations from the
    /// extra-coins and lost-box flags, with each combination matching one branch.
    /// OnShowExtraCoinsAndLostboxFinished then starts the delivery-complete animation.
    /// </summary>
    private void OnFinishedStackAnimation()
    {
        m_stackAnimationHelper.StopStackAnimation();

        if (CheckIfExtraCoinsEmabled() && !CheckIfLostBoxEmabled())
        {
            m_coinInformationAnimationHelper.ShowExtraCoinsAnimation();
        }
        else if (CheckIfLostBoxEmabled() && !CheckIfExtraCoinsEmabled())
        {
            m_coinInformationAnimationHelper.ShowLostBoxAnimation();
        }
        else if (CheckIfLostBoxEmabled() && CheckIfExtraCoinsEmabled())
        {
            m_coinInformationAnimationHelper.ShowExtraCoinsLostBoxAnimation();
        }
        else if (!CheckIfLostBoxEmabled() && !CheckIfExtraCoinsEmabled())
        {
            m_coinInformationAnimationHelper.ShowNothingAnimation();
        }
    }

    private bool CheckIfExtraCoinsEmabled()
    {
        if (m_deliverySuccessUIItemData.IsExtraCoinsActive)
        {
            return true;
        }

        return false;
    }

    private bool CheckIfLostBoxEmabled()
    {
        if (m_deliverySuccessUIItemData.IsLostPackageFound)
        {
            return true;
        }

        return false;
    }

}
