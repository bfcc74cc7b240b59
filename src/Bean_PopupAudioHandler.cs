/*
 * Plays the serialized click sound through the audio service, which is looked up once in Awake,
 * before any click can play it.
 */
using UnityEngine;

public class Bean_PopupAudioHandler : AbstractPopupAudioHandler {

    [SerializeField]
    private SoundBank m_clickSound;

    private AudioService m_audioService;

    private void Awake() {
        m_audioService = ServiceLocator.GetService<AudioService>();
    }

    public override void PlayClickSound() {
        m_audioService.Play(m_clickSound);
    }

}
