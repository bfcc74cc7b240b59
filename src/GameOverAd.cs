/*
 * Wraps a game-over ad offer as a plain object: an ad panel plus a filled image used as a
 * countdown that hides the panel when it runs out. UpdateTimer must be called each frame to
 * advance it, and subclasses can override the toggle and the timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverAd
{
    protected GameObject m_adObject;
    protected Image m_timerFill;
    protected int m_ad_timeOut = 10;
    protected float m_startingFillAmount = 1;

    public GameObject AdObject
    {
        get
        {
            return m_adObject;
        }
    }

    public Image TimerFill
    {
        get
        {
            return m_timerFill;
        }
    }

    public int AdTimeOut
    {
        get
        {
            return m_ad_timeOut;
        }

        set
        {
            m_ad_timeOut = value;
        }
    }

    /// <summary>
    /// Only stores the value; the image fill is set from it in the constructor alone.
    /// </summary>
    public float StartingFillAmount
    {
        set
        {
            m_startingFillAmount = value;
        }
    }

    public GameOverAd(Image a_timerFill, int a_ad_Timeout, float a_startingFillAmount, GameObject a_adObject)
    {
        m_timerFill = a_timerFill;
        m_startingFillAmount = a_startingFillAmount;
        m_timerFill.fillAmount = m_startingFillAmount;
        m_ad_timeOut = a_ad_Timeout;
        m_adObject = a_adObject;
    }

    public virtual void ToggleAdPanel(bool isAdButtonActive)
    {
        m_adObject.SetActive(isAdButtonActive);
    }

    /// <summary>
    /// Each call drains deltaTime divided by the timeout, so a start of 1 with a timeout of 10
    /// empties in about 10 seconds. The panel is hidden only once the fill reaches zero while the
    /// panel is active in the hierarchy.
    /// </summary>
    public virtual void UpdateTimer()
    {
        if (m_timerFill.fillAmount <= 0 && m_adObject.activeInHierarchy)
        {
            m_adObject.SetActive(false);
        }
        else
        {
            m_timerFill.fillAmount -= Time.deltaTime / m_ad_timeOut;
        }
    }
}
