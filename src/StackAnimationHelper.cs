/*
 * Animates the delivered package stack. StartStackAnimation sets the stack animator going, and
 * each spawn animation event hands listeners the three package trigger hashes.
 * ShowPackageAnimation then plays a chosen trigger on one package's animator.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class StackAnimationHelper : MonoBehaviour
{
    [SerializeField]
    private List<Animator> m_packageAnimators;

    [SerializeField]
    private Animator m_stackAnimator;

    [SerializeField]
    private List<TextMeshProUGUI> m_packagesTips;

    public event Action<int[]> OnSpawnPackage;

    private readonly int m_deliveredPackageTrigger = Animator.StringToHash("Delivered Package");
    private readonly int m_undeliveredPackageTrigger = Animator.StringToHash("Undelivered Package");
    private readonly int m_specialPackageTrigger = Animator.StringToHash("Special Package");
    private readonly int m_displayPackageTrigger = Animator.StringToHash("Display Package");
    private readonly int m_continueShowingPackagesBool = Animator.StringToHash("Continue Showing Packages");

    /// <summary>
    /// Resets every animator and clears the continue flag so the next enable starts from the
    /// default states.
    /// </summary>
    private void OnDisable()
    {
        foreach (var animator in m_packageAnimators)
        {
            animator.Rebind();
        }

        m_stackAnimator.SetBool(m_continueShowingPackagesBool, false);
        m_stackAnimator.Rebind();
    }

    public void StartStackAnimation()
    {
        m_stackAnimator.SetTrigger(m_displayPackageTrigger);
    }

    public void StopStackAnimation()
    {
        m_stackAnimator.SetBool(m_continueShowingPackagesBool, false);
    }

    public void MechAnimEvent_OnSpawnPackage()
    {
        // Receivers that index this array depend on the order undelivered, delivered, special.
        int[] t_animationTrigger = new int[] { m_undeliveredPackageTrigger, m_deliveredPackageTrigger, m_specialPackageTrigger };

        if (OnSpawnPackage != null)
        {
            OnSpawnPackage(t_animationTrigger);
        }
    }

    /// <summary>
    /// a_currentPackage must be below the number of package animators.
    /// </summary>
    public void ShowPackageAnimation(int a_animationTrigger, int a_currentPackage)
    {
        m_packageAnimators[a_currentPackage].SetTrigger(a_animationTrigger);
    }
}
