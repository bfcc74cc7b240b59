using UnityEngine;

/// <summary>
/// Regeneration timer of the booster tokens.
/// </summary>
public class BoosterTokenManager : MonoBehaviour
{
	/// <summary>
	/// Restarts the wait for the next booster token.
	/// </summary>
	public void SetBoosterTokenTimer()
	{
	}
}
