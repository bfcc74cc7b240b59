/// <summary>
/// Social rewards offered by SocialEngagementManager.
/// </summary>
public enum SocialEngagements
{
	FB_CONNECT,
	FB_LIKE,
	NEWSLETTER,
	/// <summary>
	/// The same engagement as FB_CONNECT: OpenSocialEngagementCommand tests this name against the
	/// FB_CONNECT value the social button sends.
	/// </summary>
	FB_LOGIN = FB_CONNECT
}

/// <summary>
/// Result of a Facebook login attempt.
/// </summary>
public enum FacebookLoginStatus
{
	SUCCESS
}
