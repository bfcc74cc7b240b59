/*
 * Plays the coin information animations on one Animator. Each Show and Play method sets a single
 * pre-hashed trigger, and the MechAnimEvent_ methods relay animation callbacks as C# events, so a
 * listener can move on when a step ends. Disabling the object rebinds the Animator, which resets
 * it so the next enable starts from the default state.
 */
using System;
using UnityEngine;

public class CoinInformationAnimationHelper : MonoBehaviour
{
    [SerializeField]
    private Animator m_coinInformationAnimator;

    /// <summary>
    /// Trigger names are hashed once per instance, so each SetTrigger call takes an int instead of
    /// looking up a string.
    /// </summary>
    private readonly int m_showCoinAmountTrigger = Animator.StringToHash("Show Coin And Tip Amount");
    private readonly int m_increaseTipAmountTrigger = Animator.StringToHash("Increase Tip Amount");
    private readonly int m_moveTipIntoCoinsEarnedTrigger = Animator.StringToHash("Move Tip Into Coins Earned");
    private readonly int m_showExtraCoinsTrigger = Animator.StringToHash("Show Extra Coins");
    private readonly int m_showLostBoxTrigger = Animator.StringToHash("Show Lost Box");
    private readonly int m_showExtraCoinsAndLostBoxTrigger = Animator.StringToHash("Show Extra Coins And Lost Box");
    private readonly int m_showNothingTrigger = Animator.StringToHash("Show Nothing");

    public event Action OnCoinAmountShowFinished;
    public event Action OnUpdateCoinsEarnedWithTipAmount;
    public event Action OnMoveTipIntoCoinsEarnedFinished;
    public event Action OnShowExtraCoinsAndLostboxFinished;

    private void OnDisable()
    {
        m_coinInformationAnimator.Rebind();
    }

    public void ShowCoinAmountAnimation()
    {
        m_coinInformationAnimator.SetTrigger(m_showCoinAmountTrigger);
    }

    /// <summary>
    /// The extra coins, lost box, combined and nothing variants are separate triggers, and the
    /// caller picks one to play for a given result.
    /// </summary>
    public void ShowExtraCoinsAnimation()
    {
        m_coinInformationAnimator.SetTrigger(m_showExtraCoinsTrigger);
    }

    public void ShowLostBoxAnimation()
    {
        m_coinInformationAnimator.SetTrigger(m_showLostBoxTrigger);
    }

    public void ShowNothingAnimation()
    {
        m_coinInformationAnimator.SetTrigger(m_showNothingTrigger);
    }

    public void ShowExtraCoinsLostBoxAnimation()
    {
        m_coinInformationAnimator.SetTrigger(m_showExtraCoinsAndLostBoxTrigger);
    }

    /// <summary>
    /// Each MechAnimEvent_ method checks for subscribers first, so a callback that has no listener
    /// does nothing.
    /// </summary>
    public void MechAnimEvent_OnCoinAmountShowFinished()
    {
        if (OnCoinAmountShowFinished != null)
        {
            OnCoinAmountShowFinished.Invoke();
        }
    }

    public void MechAnimEvent_OnUpdateCoinsEarnedWithTipAmount()
    {
        if (OnUpdateCoinsEarnedWithTipAmount != null)
        {
            OnUpdateCoinsEarnedWithTipAmount.Invoke();
        }
    }

    public void MechAnimEvent_OnShowExtraCoinsAndLostboxFinished()
    {
        if (OnShowExtraCoinsAndLostboxFinished != null)
        {
            OnShowExtraCoinsAndLostboxFinished.Invoke();
        }
    }

    public void PlayIncreaseTipAnimation()
    {
        m_coinInformationAnimator.SetTrigger(m_increaseTipAmountTrigger);
    }
}
