using System;

/// <summary>
/// Reward items for the social engagements.
/// </summary>
[Serializable]
public class SocialItems
{
	public GCGameItemReference FBConnectReward;
	public GCGameItemReference FBLikeReward;
	public GCGameItemReference NewsletterSignUpReward;
}
