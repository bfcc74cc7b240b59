/*
 * Routes a social engagement press: a_data holds the engagement and the Origin. An unclaimed
 * reward opens a prompt popup for it; once claimed, the engagement is sent on as the message that
 * performs its action, with only FB_CONNECT, FB_LIKE and NEWSLETTER mapped.
 */
using UnityEngine;

public class OpenSocialEngagementCommand : AbstractCommand
{
	private SocialEngagementManager	m_socialEngagementManager;

    public OpenSocialEngagementCommand (string a_targetMessage, DependencyContainer a_dependancyContainer) 
                                        : base (a_targetMessage, a_dependancyContainer)
	{
		m_socialEngagementManager = a_dependancyContainer.Get<SocialEngagementManager>();
    }

	protected override void Execute (object[] a_data)
	{
		SocialEngagements engagement = (SocialEngagements)a_data[0];
		Origin origin = (Origin)a_data [1];

		if (!m_socialEngagementManager.IsRewardClaimed (engagement))
		{
			//prompt the user to earn the reward
			m_messageService.Send ("OPEN_SOCIAL_PROMPT_POPUP", new object [] {engagement, origin});
		}
		else
		{
			// A claimed engagement other than these three matches no check and sends nothing.
			if (engagement == SocialEngagements.FB_CONNECT)
			{
				m_messageService.Send ("ON_FACEBOOK_LOGINOUT_PRESSED", new object []{origin});
			}

			if (engagement == SocialEngagements.FB_LIKE)
			{
				m_messageService.Send ("ON_FACEBOOK_LIKE_DALMETOR", new object []{origin});
			}

			if (engagement == SocialEngagements.NEWSLETTER)
			{
				m_messageService.Send ("ON_NEWSLETTER_SIGNUP", new object [] {origin});
			}
		}
    }
}
