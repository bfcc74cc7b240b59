/*
 * Starts newsletter signup: while the newsletter reward is unclaimed it first prepares that
 * reward, then logs the signup with the Origin in a_data[0] and calls
 * SettingsManager.NewsletterSignup.
 */
using UnityEngine;

public class OpenNewsletterSignupCommand : AbstractCommand
{
	private SettingsManager m_settingsManager;
	private SocialEngagementManager m_socialEngagementManager;

	public OpenNewsletterSignupCommand (string a_targetMessage, DependencyContainer a_dependancyContainer)
		: base(a_targetMessage, a_dependancyContainer)
	{
		m_settingsManager = a_dependancyContainer.Get <SettingsManager>();
		m_socialEngagementManager = a_dependancyContainer.Get<SocialEngagementManager>();
	}

	protected override void Execute (object[] a_data)
	{
		// The reward is prepared before NewsletterSignup runs; a claimed reward is not prepared
		// again.
		if (!m_socialEngagementManager.IsRewardClaimed (SocialEngagements.NEWSLETTER))
		{
			m_socialEngagementManager.PrepareRewardForNewsletter();
		}

		Origin origin = (Origin)a_data[0];

		AnalyticsHelper.Instance.LogNewsletterSignup (origin);

		m_settingsManager.NewsletterSignup ();
	}
}
