using System;
using UnityEngine;

/// <summary>
/// Countdown clock of a run: Reset fills it with DurationSeconds, Begin runs it, Pause holds it. Reaching zero stops it
/// and raises TimeUp.
/// </summary>
public class Timer : MonoBehaviour
{
	public event Action TimeUp;

	public float DurationSeconds { get; set; }
	public float RemainingSeconds { get; private set; }
	public bool IsRunning { get; private set; }

	public void Begin()
	{
		IsRunning = true;
	}

	public void Pause()
	{
		IsRunning = false;
	}

	public void Reset()
	{
		IsRunning = false;
		RemainingSeconds = DurationSeconds;
	}

	private void Update()
	{
		if (!IsRunning)
		{
			return;
		}

		RemainingSeconds = Mathf.Clamp(RemainingSeconds - Time.deltaTime, 0f, DurationSeconds);
		if (RemainingSeconds > 0f)
		{
			return;
		}

		IsRunning = false;
		if (TimeUp != null)
		{
			TimeUp();
		}
	}
}
