/*
 * Fires the leave-button animator triggers for the home, upgrade and special-package-delivered
 * buttons, and resets that animator whenever the helper is disabled.
 */
using UnityEngine;

public class LeaveButtonAnimationHelper : MonoBehaviour
{
    [SerializeField]
    private Animator m_leaveButtonAnimator;

    private readonly int m_showHomeButtonTrigger = Animator.StringToHash("Show Home Button");
    private readonly int m_showUpgradeButtonTrigger = Animator.StringToHash("Show Upgrade Button");
    private readonly int m_showLostBoxButtonTrigger = Animator.StringToHash("Show Special Package Delivered Button");

    /// <summary>
    /// Rebind returns the animator to its default state, so the next show starts from the
    /// beginning.
    /// </summary>
    private void OnDisable()
    {
        m_leaveButtonAnimator.Rebind();
    }

    public void ShowHomeButtonAnimation()
    {
        m_leaveButtonAnimator.SetTrigger(m_showHomeButtonTrigger);
    }

    public void ShowUpgradeButtonAnimation()
    {
        m_leaveButtonAnimator.SetTrigger(m_showUpgradeButtonTrigger);
    }

    public void ShowSpecialPackageDeliveredButtonAnimation()
    {
        m_leaveButtonAnimator.SetTrigger(m_showLostBoxButtonTrigger);
    }
}
