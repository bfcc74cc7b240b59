/*
 * Game-over panel that offers to keep boosters, reporting the No, ad and gem choices through
 * events. It shows the image container sized for one to three boosters, fills its sprites and
 * shows the gem price on the button.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GameOverSavePowerupsPanel : MonoBehaviour
{
    [SerializeField]
    protected GameObject m_gameOverContent;

    public event Action NoPressed;

    public event Action AdPressed;

    public event Action GemPressed;

    [Header("Powerup Options")]
    [SerializeField]
    private TextMeshProUGUI m_gemCostText;

    [SerializeField]
    private GameOverPowerupContainerPanel m_onePowerupContainer;

    [SerializeField]
    private GameOverPowerupContainerPanel m_twoPowerupContainer;

    [SerializeField]
    private GameOverPowerupContainerPanel m_threePowerupContainer;

    private GameOverPowerupContainerPanel m_activePowerupContainer;

    public void SetUpButtonText(int a_gemCost)
    {
        m_gemCostText.text = a_gemCost.ToString();
    }

    /// <summary>
    /// Expects one to three items so that a container has been chosen before it is filled; other
    /// counts reuse m_activePowerupContainer as it stood.
    /// </summary>
    public void SetPowerupSprites(List<BoosterUIDataItem> a_powerupData)
    {
        SetPowerupContainerActive(a_powerupData);

        m_activePowerupContainer.SetContainersPowerups(a_powerupData);
    }

    /// <summary>
    /// Containers are only switched on elsewhere, so this should run before SetPowerupSprites when
    /// the count can change.
    /// </summary>
    public void ResetPowerupContainers()
    {
        m_onePowerupContainer.gameObject.SetActive(false);
        m_twoPowerupContainer.gameObject.SetActive(false);
        m_threePowerupContainer.gameObject.SetActive(false);
    }

    private void SetPowerupContainerActive(List<BoosterUIDataItem> a_powerupData)
    {
        if (a_powerupData.Count == 1)
        {
            m_onePowerupContainer.gameObject.SetActive(true);
            m_activePowerupContainer = m_onePowerupContainer;
        }
        if (a_powerupData.Count == 2)
        {
            m_twoPowerupContainer.gameObject.SetActive(true);
            m_activePowerupContainer = m_twoPowerupContainer;
        }
        if (a_powerupData.Count == 3)
        {
            m_threePowerupContainer.gameObject.SetActive(true);
            m_activePowerupContainer = m_threePowerupContainer;
        }
    }

    /// <summary>
    /// True when every bit of B is also set in A. With A = 6 (110) and B = 2 (010) it returns true;
    /// with B = 3 (011) it returns false.
    /// </summary>
    private bool BitFlagAnd(int a_bitFlagA, int a_bitFlagB)
    {
        return (a_bitFlagA & a_bitFlagB) == a_bitFlagB;
    }

    protected virtual void OnEnable()
    {
        m_gameOverContent.SetActive(true);
    }

    public virtual void OnNoPress()
    {
        if (NoPressed != null)
        {
            NoPressed();
        }
    }

    public virtual void OnAdPress()
    {
        if (AdPressed != null)
        {
            AdPressed();
        }
    }

    public virtual void OnGemPress()
    {
        if (GemPressed != null)
        {
            GemPressed();
        }
    }
}
