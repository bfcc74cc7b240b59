/// <summary>
/// Keeps the UI notification badges.
/// </summary>
public class UINotificationManager
{
	public static UINotificationManager Instance { get; } = new UINotificationManager();

	/// <summary>
	/// The badges are not saved yet.
	/// </summary>
	public void SaveAndUpdateState(bool a_state)
	{
	}
}
