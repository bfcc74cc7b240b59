/*
 * Game-over retry panel. It shows the container sized for one to three boosters, fills its
 * sprites, and switches between the retry-with-boosters and try-again views depending on whether
 * any boosters were given. Yes and No presses are forwarded through events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameOverRetryPanel : MonoBehaviour
{
    [SerializeField]
    protected GameObject m_gameOverContent;

    [SerializeField]
    private GameObject m_retryWithBoosters;

    [SerializeField]
    private GameObject m_tryAgain;

    public event Action YesPressed;

    public event Action NoPressed;

    [Header("Powerup Options")]
    [SerializeField]
    private GameOverPowerupContainerPanel m_onePowerupContainer;

    [SerializeField]
    private GameOverPowerupContainerPanel m_twoPowerupContainer;

    [SerializeField]
    private GameOverPowerupContainerPanel m_threePowerupContainer;

    /// <summary>
    /// Last container chosen; it is kept between calls and only replaced when the count is 1, 2 or
    /// 3.
    /// </summary>
    private GameOverPowerupContainerPanel m_activePowerupContainer;

    public void SetPowerupSprites(List<BoosterUIDataItem> a_powerupData)
    {
        SetPowerupContainerActive(a_powerupData);

        // With an empty list no container is filled.
        if(m_activePowerupContainer != null && a_powerupData.Count > 0)
            m_activePowerupContainer.SetContainersPowerups(a_powerupData);

        m_retryWithBoosters.SetActive(a_powerupData.Count > 0);
        m_tryAgain.SetActive(a_powerupData.Count == 0);
    }

    /// <summary>
    /// SetPowerupSprites only switches containers on, so calling this first stops a container from
    /// an earlier call staying visible.
    /// </summary>
    public void ResetPowerupContainers()
    {
        m_onePowerupContainer.gameObject.SetActive(false);
        m_twoPowerupContainer.gameObject.SetActive(false);
        m_threePowerupContainer.gameObject.SetActive(false);
    }

    private void SetPowerupContainerActive(List<BoosterUIDataItem> a_powerupData)
    {
        if(a_powerupData.Count == 1)
        {
            m_onePowerupContainer.gameObject.SetActive(true);
            m_activePowerupContainer = m_onePowerupContainer;
        }
        if(a_powerupData.Count == 2)
        {
            m_twoPowerupContainer.gameObject.SetActive(true);
            m_activePowerupContainer = m_twoPowerupContainer;
        }
        if(a_powerupData.Count == 3)
        {
            m_threePowerupContainer.gameObject.SetActive(true);
            m_activePowerupContainer = m_threePowerupContainer;
        }
    }

    /// <summary>
    /// The game-over content is switched back on every time the panel is enabled.
    /// </summary>
    protected virtual void OnEnable()
    {
        m_gameOverContent.SetActive(true);
    }

    public virtual void OnYesPress()
    {
        if(YesPressed != null)
        {
            YesPressed();
        }
    }

    public virtual void OnNoPress()
    {
        if (NoPressed != null)
        {
            NoPressed();
        }
    }
}
