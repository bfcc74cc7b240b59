/*
 * Plays the delivery complete animation by setting one hashed trigger and relays the animation's
 * finish callback as OnDeliveryCompleteFinished, which is raised only when it has a subscriber;
 * disabling the object rebinds the Animator to its default state.
 */
using System;
using UnityEngine;

public class DeliveryCompleteAnimationHelper : MonoBehaviour
{
    [SerializeField]
    private Animator m_deliveryCompleteAnimator;

    private readonly int m_showDeliveryCompleteTrigger = Animator.StringToHash("Show Delivery Complete");

    public event Action OnDeliveryCompleteFinished;

    private void OnDisable()
    {
        m_deliveryCompleteAnimator.Rebind();
    }

    public void ShowDeliveryCompleteAnimation()
    {
        m_deliveryCompleteAnimator.SetTrigger(m_showDeliveryCompleteTrigger);
    }

    public void MechAnimEvent_OnDeliveryCompleteFinished()
    {
        if (OnDeliveryCompleteFinished != null)
        {
            OnDeliveryCompleteFinished.Invoke();
        }
    }
}
