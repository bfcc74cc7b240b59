using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts a booster during a run; pause and reset of the running boosters.
/// </summary>
public class BoosterLauncher : MonoBehaviour
{
	/// <summary>
	/// Seconds each booster lasts, indexed by BoosterType.
	/// </summary>
	[SerializeField]
	private float[] m_durations = { 5f, 8f, 8f, 6f, 8f };

	/// <summary>
	/// The running boosters and their seconds left; the time runs only while not paused.
	/// </summary>
	private Dictionary<BoosterType, float> m_secondsLeft = new Dictionary<BoosterType, float>();

	private bool m_isPaused;

	/// <summary>
	/// Starts the booster and returns how long it lasts, in seconds.
	/// </summary>
	public float Activate(BoosterType a_type)
	{
		m_secondsLeft[a_type] = m_durations[(int)a_type];
		return m_durations[(int)a_type];
	}

	public void Reset()
	{
		m_secondsLeft.Clear();
		m_isPaused = false;
	}

	public void SetPaused(bool a_paused)
	{
		m_isPaused = a_paused;
	}

	private void Update()
	{
		if (m_isPaused)
		{
			return;
		}
		foreach (BoosterType t_type in new List<BoosterType>(m_secondsLeft.Keys))
		{
			m_secondsLeft[t_type] -= Time.deltaTime;
			if (m_secondsLeft[t_type] <= 0f)
			{
				m_secondsLeft.Remove(t_type);
			}
		}
	}
}
