using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays one of its sounds by index through AudioService.
/// </summary>
public class AudioPlayer : MonoBehaviour
{
	[SerializeField]
	private List<SoundBank> m_sounds;

	private AudioService m_audioService;

	private void Awake()
	{
		m_audioService = ServiceLocator.GetService<AudioService>();
	}

	public void Play(int a_index)
	{
		m_audioService.Play(m_sounds[a_index]);
	}
}
