namespace IxvoVia.DeepLinking
{
	/// <summary>
	/// The reminder notifications; each value is both the notification ID and its day offset.
	/// </summary>
	public enum NotificationID
	{
		DAY_ONE = 1,
		DAY_THREE = 3,
		DAY_SEVEN = 7
	}
}
