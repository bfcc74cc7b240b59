using System;
using UnityEngine;

/// <summary>
/// Tutorial outro animation view. The animation's last event reports that it has finished.
/// </summary>
public class OutroAnimationPanel : MonoBehaviour
{
	[SerializeField]
	private Animator m_animator;

	public event Action OnOutroAnimationFinished;

	/// <summary>
	/// Stops the animation where it is, or lets a stopped one go on.
	/// </summary>
	public void PauseResumeAnimation()
	{
		m_animator.enabled = !m_animator.enabled;
	}

	/// <summary>
	/// Called by an animation event at the end of the clip.
	/// </summary>
	public void AnimEvent_OnOutroAnimationFinished()
	{
		if (OnOutroAnimationFinished != null)
		{
			OnOutroAnimationFinished.Invoke();
		}
	}
}
