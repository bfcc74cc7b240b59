using UnityEngine;

/// <summary>
/// Builds the VIP reward UI.
/// </summary>
public class VipRewardUIItemBuilder : MonoBehaviour
{
	/// <summary>
	/// Name of the depot sprite for the player's VIP level.
	/// </summary>
	public string GetCurrentDepotImageName()
	{
		return null;
	}
}
