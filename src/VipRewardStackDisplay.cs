using System;
using UnityEngine;

/// <summary>
/// Animated stack of VIP rewards; reports when its stacking animation has finished.
/// </summary>
public class VipRewardStackDisplay : MonoBehaviour
{
	public event Action StackAnimationFinished;

	/// <summary>
	/// Called by an animation event at the end of the stacking animation.
	/// </summary>
	public void AnimEvent_OnStackAnimationFinished()
	{
		if (StackAnimationFinished != null)
		{
			StackAnimationFinished.Invoke();
		}
	}
}
