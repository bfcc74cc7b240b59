/*
 * Sends UPDATE_TIMERS with the current UTC time whenever the wall-clock second changes, so
 * listeners are driven about once per second instead of every frame.
 */
using System;
using UnityEngine;

public class TimerManager : MonoBehaviour 
{
	#region Private Variables

	private GameBalanceService m_gameBalanceService = null;
	private GamePlayerService m_gamePlayerService = null;
	private GameConfigService m_gameConfigService = null;
    private MessageService m_messageService = null;

    private int m_previousTimeSeconds = 0;

	#endregion

	#region MonoBehaviour

	private void Awake()
	{
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
		m_gameBalanceService = ServiceLocator.GetService<GameBalanceService>();
	}

	private void Update()
	{
        // Only the second of the minute is compared. If frames are exactly 60 seconds apart, or
        // the first frame lands on second 0, nothing is sent on that frame.
        int currentSecond = DateTime.UtcNow.Second;
		if (currentSecond == m_previousTimeSeconds)
		{
			return;
		}
        m_previousTimeSeconds = currentSecond;

        m_messageService.Send(AppMessages.UPDATE_TIMERS, DateTime.UtcNow);
    }

	#endregion            
}
