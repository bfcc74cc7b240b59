/*
 * Drives the booster machine screen. Populate fills the purchase buttons and booster slots from
 * data lists, and callers fire Animator triggers through the StartAnimating and
 * UnlockBoosterTrigger methods. The MechAnimEvent_ methods and the button handlers turn animation
 * and click callbacks into C# events for a listener. Trigger names are hashed once per instance
 * and handed out through those events, so a listener never needs the strings: a finished unlock
 * yields the three delivery hashes, and each purchase press yields its button type with its own
 * press hash. Disabling the object rebinds the Animator, so the next enable starts from its
 * default state.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BoosterMachinePanel : MonoBehaviour
{
    [SerializeField]
    private Animator m_boosterMachineAnimator;
    [SerializeField]
    private Button m_tokenButton;
    [SerializeField]
    private Button m_adButton;
    [SerializeField]
    private Button m_gemButton;
    [SerializeField]
    private Button m_goButton;
    [SerializeField]
    private Image m_unlockedPowerUpIcon;
    [SerializeField]
    private List<GameObject> m_boosterIcons;
    [SerializeField]
    private List<Image> m_boostersImage;
    [SerializeField]
    private TextMeshProUGUI m_gemButtonText;
    [SerializeField]
    private TextMeshProUGUI m_tokenButtonText;
    [SerializeField]
    private RawImage m_blockUIInteraction;
    [SerializeField]
    private GameObject m_boosterMachineTitleText;
    [SerializeField]
    private TextMeshProUGUI m_boosterName;
    /// <summary>
    /// SetBoosterNameText picks one of these four localized names; m_bloomersLoc is the one shown
    /// for JUMP_GLIDE.
    /// </summary>
    [SerializeField]
    private LocalizedString m_turboBoostLoc;
    [SerializeField]
    private LocalizedString m_freezeStackLoc;
    [SerializeField]
    private LocalizedString m_monsterMiniLoc;
    [SerializeField]
    private LocalizedString m_bloomersLoc;

    /// <summary>
    /// Hashes of the three delivery triggers, in slot order; listeners get them only as the array
    /// raised by MechAnimEvent_OnBoosterUnlockFinished.
    /// </summary>
    private readonly int m_booster1DeliveryTrigger = Animator.StringToHash("booster1_unlock");
    private readonly int m_booster2DeliveryTrigger = Animator.StringToHash("booster2_unlock");
    private readonly int m_booster3DeliveryTrigger = Animator.StringToHash("booster3_unlock");

    private readonly int m_boosterUnlockTrigger = Animator.StringToHash("unlock_booster");

    /// <summary>
    /// Each press hash is raised together with its button type by the matching On...Pressed handler
    /// below.
    /// </summary>
    private readonly int m_tokenPressedTrigger = Animator.StringToHash("token_btn_press");
    private readonly int m_advertPressedTrigger = Animator.StringToHash("advert_btn_press");
    private readonly int m_gemPressedTrigger = Animator.StringToHash("gem_btn_press");

    public event Action GoPressed;
    public event Action IdleAnimationStarted;
    /// <summary>
    /// Carries the pressed button's type and that button's press trigger hash.
    /// </summary>
    public event Action<BoosterMachineButtonType, int> PurchaseButtonPressed;
    /// <summary>
    /// Carries the delivery trigger hashes for slots 1, 2 and 3, in that order.
    /// </summary>
    public event Action<int[]> BoosterUnlockFinished;
    public event Action<int> BoosterDeliveryStarted;
    public event Action BoosterDeliveryFinished;

    public Button TokenButton
    {
        get
        {
            return m_tokenButton;
        }
    }

    public Button AdButton
    {
        get
        {
            return m_adButton;
        }
    }

    public Button GemButton
    {
        get
        {
            return m_gemButton;
        }
    }

    public Button GoButton
    {
        get
        {
            return m_goButton;
        }
    }

    public List<GameObject> BoosterIcons
    {
        get
        {
            return m_boosterIcons;
        }
    }

    public List<Image> BoostersImage
    {
        get
        {
            return m_boostersImage;
        }
    }

    public Animator BoosterMachineAnimator
    {
        get
        {
            return m_boosterMachineAnimator;
        }
    }

    public Image unlockedPowerUpIcon
    {
        get
        {
            return m_unlockedPowerUpIcon;
        }
    }

    /// <summary>
    /// Rebind resets the Animator to its default state, so a trigger left set or a half-played
    /// state does not carry over to the next time the panel is enabled.
    /// </summary>
    private void OnDisable()
    {
        m_boosterMachineAnimator.Rebind();
    }

    /// <summary>
    /// Hides the object of every image in m_boostersImage first, then applies the button data and
    /// sprites, and last shows or hides the title text according to a_addBoosterTextState.
    /// </summary>
    public void Populate(List<BoosterUIDataItem> a_boosterUIDataItems, List<BoosterButtonUIDataItem> a_boosterPurchaseButtonUIDatas, bool a_addBoosterTextState)
    {
        m_boostersImage.ForEach(boosterIcon =>
        {
            boosterIcon.gameObject.SetActive(false);
        });

        SetBoosterButtonsData(a_boosterPurchaseButtonUIDatas);

        SetBoosterImageSprite(a_boosterUIDataItems);
        m_boosterMachineTitleText.SetActive(a_addBoosterTextState);
    }

    /// <summary>
    /// This method and StartAnimatingBoosterMachine both set a trigger on the same Animator; the
    /// caller supplies the hash, such as one from the BoosterUnlockFinished array.
    /// </summary>
    public void StartAnimatingBoosterIcons(int a_boosterIconTrigger)
    {
        m_boosterMachineAnimator.SetTrigger(a_boosterIconTrigger);
    }

    public void StartAnimatingBoosterMachine(int a_boosterMachineTrigger)
    {
        m_boosterMachineAnimator.SetTrigger(a_boosterMachineTrigger);
    }

    public void UnlockBoosterTrigger()
    {
        m_boosterMachineAnimator.SetTrigger(m_boosterUnlockTrigger);
    }

    /// <summary>
    /// Matches each entry by ButtonType. A type that is absent from the list leaves its button as
    /// it was, and if a type appears twice the later entry wins. The advert button has no amount
    /// text, so only its interactable state is set.
    /// </summary>
    private void SetBoosterButtonsData(List<BoosterButtonUIDataItem> a_boosterButtonUIData)
    {
        for (int i = 0; i < a_boosterButtonUIData.Count; i++)
        {
            if (a_boosterButtonUIData[i].ButtonType == BoosterMachineButtonType.Gem)
            {
                m_gemButton.interactable = a_boosterButtonUIData[i].IsEnabled;
                m_gemButtonText.text = a_boosterButtonUIData[i].Amount.ToString();
            }

            if (a_boosterButtonUIData[i].ButtonType == BoosterMachineButtonType.Token)
            {
                m_tokenButton.interactable = a_boosterButtonUIData[i].IsEnabled;
                m_tokenButtonText.text = a_boosterButtonUIData[i].Amount.ToString();
            }

            if (a_boosterButtonUIData[i].ButtonType == BoosterMachineButtonType.Advert)
            {
                m_adButton.interactable = a_boosterButtonUIData[i].IsEnabled;
            }
        }
    }

    /// <summary>
    /// Walks the image slots, not the data. With three slots and two data items, slots 0 and 1 get
    /// sprites and icons 0 and 1 are activated, while slot 2 is left untouched; data items beyond
    /// the slot count are ignored.
    /// </summary>
    private void SetBoosterImageSprite(List<BoosterUIDataItem> a_powerupUIDataItem)
    {
        for (int i = 0; i < m_boostersImage.Count; i++)
        {
            if (a_powerupUIDataItem.Count > i)
            {
                m_boostersImage[i].sprite = a_powerupUIDataItem[i].Sprite;
                m_boosterIcons[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Builds a new array of the delivery hashes on each call; with no subscribers nothing is
    /// raised.
    /// </summary>
    public void MechAnimEvent_OnBoosterUnlockFinished()
    {
        if (BoosterUnlockFinished != null)
        {
            BoosterUnlockFinished.Invoke(new int[] { m_booster1DeliveryTrigger, m_booster2DeliveryTrigger, m_booster3DeliveryTrigger });
        }
    }

    public void MechAnimEvent_OnBoosterDeliveryStarted(int a_boosterIndex)
    {
        if (BoosterDeliveryStarted != null)
        {
            BoosterDeliveryStarted.Invoke(a_boosterIndex);
        }
    }

    public void MechAnimEvent_OnBoosterIdleStarted()
    {
        if (IdleAnimationStarted != null)
        {
            IdleAnimationStarted.Invoke();
        }
    }

    public void MechAnimEvent_OnBoosterDeliveryFinished()
    {
        if (BoosterDeliveryFinished != null)
        {
            BoosterDeliveryFinished.Invoke();
        }
    }

    /// <summary>
    /// Assigns the LocalizedString through its conversion to string; a type with no case leaves the
    /// previous name on screen.
    /// </summary>
    public void SetBoosterNameText(BoosterType a_boosterType)
    {
        switch (a_boosterType)
        {
            case BoosterType.TURBO_BOOST:
                m_boosterName.text = m_turboBoostLoc;
                break;

            case BoosterType.STACK_FREEZE:
                m_boosterName.text = m_freezeStackLoc;
                break;

            case BoosterType.MONSTER_MINI:
                m_boosterName.text = m_monsterMiniLoc;
                break;

            case BoosterType.JUMP_GLIDE:
                m_boosterName.text = m_bloomersLoc;
                break;
        }
    }

    /// <summary>
    /// Turning the tutorial on disables the advert, gem and go buttons but leaves the token button
    /// as it was. Turning it off re-enables only the go button, so the advert and gem buttons stay
    /// disabled until Populate sets them again.
    /// </summary>
    public void BoosterPurchaseTutorial(bool a_turnOnTutorial)
    {
        if (a_turnOnTutorial) // Turn off buttons
        {
            m_adButton.interactable = false;
            m_gemButton.interactable = false;
            m_goButton.interactable = false;
        }
        else // Turn on go button;
        {
            m_goButton.interactable = true;
        }
    }

    #region  Button Events

    /// <summary>
    /// Each purchase handler raises PurchaseButtonPressed with its own type and press hash; the
    /// panel sets no trigger itself.
    /// </summary>
    public void OnTokenPressed()
    {
        if (PurchaseButtonPressed != null)
        {
            PurchaseButtonPressed.Invoke(BoosterMachineButtonType.Token, m_tokenPressedTrigger);
        }
    }

    public void OnAdvertPressed()
    {
        if (PurchaseButtonPressed != null)
        {
            PurchaseButtonPressed.Invoke(BoosterMachineButtonType.Advert, m_advertPressedTrigger);
        }
    }

    public void OnGemPressed()
    {
        if (PurchaseButtonPressed != null)
        {
            PurchaseButtonPressed.Invoke(BoosterMachineButtonType.Gem, m_gemPressedTrigger);
        }
    }

    public void OnGoPressed()
    {
        if (GoPressed != null)
        {
            GoPressed.Invoke();
        }
    }

    #endregion
}
