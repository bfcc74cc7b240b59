using System;
using UnityEngine;

/// <summary>
/// Cooldown of the free loot box in the shop. The end time is saved in the player's data, so a cooldown goes on after
/// the game is closed; while the game runs, Update counts it down by the frame time.
/// </summary>
public class LootBoxTimer
{
	private int m_coolDownMinutes;
	private GamePlayerService m_gamePlayerService;
	private float m_secondsLeft;

	public LootBoxTimer(int a_coolDownMinutes, GamePlayerService a_gamePlayerService)
	{
		m_coolDownMinutes = a_coolDownMinutes;
		m_gamePlayerService = a_gamePlayerService;
		m_secondsLeft = (float)(DateTime.FromFileTimeUtc(a_gamePlayerService.Data.FreeLootBoxEndTime) - DateTime.UtcNow).TotalSeconds;
	}

	/// <summary>
	/// Length of the cooldown in seconds.
	/// </summary>
	public int ChallengeTimeSeconds
	{
		get { return m_coolDownMinutes * 60; }
	}

	/// <summary>
	/// Starts the whole cooldown and saves its end time.
	/// </summary>
	public void StartTimer()
	{
		m_secondsLeft = ChallengeTimeSeconds;
		m_gamePlayerService.Data.FreeLootBoxEndTime = DateTime.UtcNow.AddSeconds(ChallengeTimeSeconds).ToFileTimeUtc();
		m_gamePlayerService.Save();
	}

	public void Update()
	{
		if (m_secondsLeft > 0f)
		{
			m_secondsLeft -= Time.deltaTime;
		}
	}

	public bool IsActiveCounting()
	{
		return m_secondsLeft > 0f;
	}
}
