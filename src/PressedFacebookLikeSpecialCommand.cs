using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Opens the ELVEDOR Facebook page. It also prepares the FB_LIKE reward while that reward is
/// unclaimed.
/// </summary>
public class PressedFacebookLikeBeanCommand : AbstractCommand
{
	private SocialEngagementManager	m_socialEngagementManager;

    public PressedFacebookLikeBeanCommand (string a_targetMessage, DependencyContainer a_dependancyContainer) 
                                            : base (a_targetMessage, a_dependancyContainer)
	{
        m_socialEngagementManager = a_dependancyContainer.Get<SocialEngagementManager>();
    }

	override protected void Execute (object[] a_data)
	{
		// The reward is prepared only while unclaimed, and before the page opens.
		if (!m_socialEngagementManager.IsRewardClaimed (SocialEngagements.FB_LIKE))
		{
			m_socialEngagementManager.PrepareRewardForFBLike ();
		}

		// a_data[0] must be an Origin.
		Origin origin = (Origin)a_data[0];

        AnalyticsHelper.Instance.LogSocialPress(origin, AnalyticsHelper.SocialType.ELVEDOR_FACEBOOK);
		Application.OpenURL (GameConstants.URL_FB_ELVEDOR);
	}
}


/// <summary>
/// Opens the DALMETOR Facebook page with no reward handling.
/// </summary>
public class PressedFacebookLikeDalmeTorCommand : AbstractCommand
{
	public PressedFacebookLikeDalmeTorCommand (string a_targetMessage, DependencyContainer a_dependancyContainer)
		: base (a_targetMessage, a_dependancyContainer)
	{

	}

	protected override void Execute (object[] a_data)
	{
		Origin origin = (Origin)a_data[0];
		AnalyticsHelper.Instance.LogSocialPress (origin, AnalyticsHelper.SocialType.DALMETOR_FACEBOOK);
		Application.OpenURL (GameConstants.URL_FB_DALMETOR);
	}
}
