using UnityEngine;

/// <summary>
/// Base of the popups' audio hooks.
/// </summary>
public abstract class AbstractPopupAudioHandler : MonoBehaviour
{
	public abstract void PlayClickSound();
}
