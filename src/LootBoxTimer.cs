/// <summary>
/// Cooldown of the free loot box in the shop.
/// </summary>
public class LootBoxTimer
{
	private int m_coolDownMinutes;
	private GamePlayerService m_gamePlayerService;

	public LootBoxTimer(int a_coolDownMinutes, GamePlayerService a_gamePlayerService)
	{
		m_coolDownMinutes = a_coolDownMinutes;
		m_gamePlayerService = a_gamePlayerService;
	}

	/// <summary>
	/// Length of the cooldown in seconds.
	/// </summary>
	public int ChallengeTimeSeconds
	{
		get { return m_coolDownMinutes * 60; }
	}

	public void StartTimer()
	{
	}

	public void Update()
	{
	}

	public bool IsActiveCounting()
	{
		return false;
	}
}
