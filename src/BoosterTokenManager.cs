using System;
using UnityEngine;

/// <summary>
/// Regeneration timer of the booster tokens: when the wait ends, one token is given. The end time is saved in the
/// player's data, so the wait goes on after the game is closed.
/// </summary>
public class BoosterTokenManager : MonoBehaviour
{
	[SerializeField]
	private int m_waitMinutes = 60;

	[SerializeField]
	private TransactionManager m_transactionManager;

	private GamePlayerService m_gamePlayerService;

	private void Awake()
	{
		m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();
	}

	/// <summary>
	/// Restarts the wait for the next booster token.
	/// </summary>
	public void SetBoosterTokenTimer()
	{
		m_gamePlayerService.Data.BoosterTokenEndTime = DateTime.UtcNow.AddMinutes(m_waitMinutes).ToFileTimeUtc();
		m_gamePlayerService.Save();
	}

	private void Update()
	{
		long t_endTime = m_gamePlayerService.Data.BoosterTokenEndTime;
		if (t_endTime != 0 && DateTime.UtcNow.ToFileTimeUtc() >= t_endTime)
		{
			m_gamePlayerService.Data.BoosterTokenEndTime = 0;
			m_gamePlayerService.Save();
			m_transactionManager.GiveBoosterToken(1);
		}
	}
}
