/*
 * Drives one booster button on the HUD. It shows one of three child objects (ready, pressed or
 * finished) and drains a radial fill over a set duration. SetFillDuration and
 * SetFillAnimationActive fix the duration and the start time, and SetTimerPauseDelta shifts that
 * start. AnimateFill is called repeatedly; it reads the time ratio to update the fill and switches
 * to the finished state once the time runs out.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BoosterHUDButton : MonoBehaviour
{
    public BoosterType BoosterType { get; private set; }

    public Button Button
    {
        get { return m_button; }
    }

    [SerializeField]
    private Image m_circleFill;

    [SerializeField]
    private List<Image> m_icons;

    [SerializeField]
    private Button m_button;

    [SerializeField]
    private GameObject m_ready;

    [SerializeField]
    private GameObject m_pressed;

    [SerializeField]
    private GameObject m_finished;


    private enum ButtonStates
    {
        READY,
        PRESSED,
        FINISHED,
    };

    private float m_fillDuration;
    private float m_timeStartedFill;
    private bool m_isFillAnimationActive = false;


    public void SetType(BoosterType a_type)
    {
        BoosterType = a_type;
    }

    public void SetIcon(Sprite a_sprite)
    {
        foreach(Image icon in m_icons)
        {
            icon.sprite = a_sprite;
        }
    }

    /// <summary>
    /// Disabling moves the button to PRESSED, which also arms the fill animation so AnimateFill can
    /// later report the finish.
    /// </summary>
    public void SetButtonEnabled(bool a_isEnabled)
    {
        if (a_isEnabled)
            SetState(ButtonStates.READY);
        else
            SetState(ButtonStates.PRESSED);
    }

    public void SetFillDuration(float a_value)
    {
        m_fillDuration = a_value;
        m_circleFill.fillAmount = 0.0f;
    }

    public void SetFillAnimationActive(float a_startTime)
    {
        m_timeStartedFill = a_startTime;
    }
    
    /// <summary>
    /// Pushing the start time forward by the paused span keeps paused time out of the elapsed time.
    /// </summary>
    public void SetTimerPauseDelta(float a_pauseTimeDelta)
    {
        m_timeStartedFill += a_pauseTimeDelta;
    }

    /// <summary>
    /// While the ratio is positive it becomes the fill. Once it reaches zero or below, the fill
    /// keeps its last value and the FINISHED state is entered. That state clears the flag, so the
    /// switch happens only once per press.
    /// </summary>
    public void AnimateFill()
    {
        float t_timer = GetTimerRatio();

        if(t_timer > 0.0f)
        {
            m_circleFill.fillAmount = t_timer;
        }
        else if(m_isFillAnimationActive) //Event just finished
        {
            SetState(ButtonStates.FINISHED);
        }
    }

    private float GetTimerRatio()
    {
        float t_elapsedTime = Time.time - m_timeStartedFill;
        
        // With a 10 second duration started at time 100, at time 104 this gives 1 - 4/10 = 0.6;
        // past time 110 it goes negative.
        return 1.0f - (t_elapsedTime / m_fillDuration);
    }

    private void SetState(ButtonStates a_buttonState)
    {
        switch (a_buttonState)
        {
            case ButtonStates.READY:
                m_isFillAnimationActive = false;
                m_ready.SetActive(true);
                m_pressed.SetActive(false);
                m_finished.SetActive(false);
                break;
            case ButtonStates.PRESSED:
                m_isFillAnimationActive = true;
                m_ready.SetActive(false);
                m_pressed.SetActive(true);
                m_finished.SetActive(false);
                break;
            case ButtonStates.FINISHED:
                m_isFillAnimationActive = false;
                m_ready.SetActive(false);
                m_pressed.SetActive(false);
                m_finished.SetActive(true);
                break;
        }
    }
}
