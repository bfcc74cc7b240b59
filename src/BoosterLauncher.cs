using UnityEngine;

/// <summary>
/// Starts a booster during a run; pause and reset of the running boosters.
/// </summary>
public class BoosterLauncher : MonoBehaviour
{
	/// <summary>
	/// Starts the booster and returns how long it lasts, in seconds.
	/// </summary>
	public float Activate(BoosterType a_type)
	{
		return 0f;
	}

	public void Reset()
	{
	}

	public void SetPaused(bool a_paused)
	{
	}
}
