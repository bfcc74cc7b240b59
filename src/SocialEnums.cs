/// <summary>
/// Social rewards offered by SocialEngagementManager.
/// </summary>
public enum SocialEngagements
{
	FB_CONNECT,
	FB_LIKE,
	NEWSLETTER
}

/// <summary>
/// Result of a Facebook login attempt.
/// </summary>
public enum FacebookLoginStatus
{
	SUCCESS,
	FAILED
}
