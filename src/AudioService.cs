using UnityEngine;

/// <summary>
/// Global audio service. The device's audio is not here: playing a sound logs its name.
/// </summary>
public class AudioService
{
	public void Play(SoundBank a_sound)
	{
		Debug.Log("[Audio] Play " + a_sound.name);
	}
}
