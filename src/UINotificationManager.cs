using UnityEngine;

/// <summary>
/// Keeps the UI notification badge of the cosmetics (new cosmetics to look at), saved in PlayerPrefs.
/// </summary>
public class UINotificationManager
{
	private const string c_cosmeticsBadgeKey = "CosmeticsNotification";

	public static UINotificationManager Instance { get; } = new UINotificationManager();

	public void SaveAndUpdateState(bool a_state)
	{
		PlayerPrefs.SetInt(c_cosmeticsBadgeKey, a_state ? 1 : 0);
	}
}
