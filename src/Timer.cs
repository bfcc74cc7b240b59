using UnityEngine;

/// <summary>
/// Countdown clock of a run.
/// </summary>
public class Timer : MonoBehaviour
{
	public float DurationSeconds { get; set; }

	public void Begin()
	{
	}

	public void Pause()
	{
	}

	public void Reset()
	{
	}
}
