/*
 * Shows at most one social engagement button and turns calls to its public On methods into the
 * matching C# event, skipping the call when no one subscribes.
 */
using System;
using UnityEngine;

/// <summary>
/// Social reward buttons, of which at most one shows. Presses are reported through C# events.
/// </summary>
public class SocialEngagementDisplay : MonoBehaviour
{
	[SerializeField]
	private GameObject m_facebookConnectButton;
	[SerializeField]
	private GameObject m_facebookLikeButton;
	[SerializeField]
	private GameObject m_newsletterButton;

	public event Action FacebookConnectPressed;
	public event Action FacebookLikePressed;
	public event Action NewsletterPressed;

	public void SetActiveButton(SocialEngagements a_engagement)
	{
		// Each button compares against its own value, so FB_CONNECT shows only the connect button,
		// and any other engagement value hides all three, as DisableAllButtons does.
		m_facebookConnectButton.SetActive(a_engagement == SocialEngagements.FB_CONNECT);
		m_facebookLikeButton.SetActive(a_engagement == SocialEngagements.FB_LIKE);
		m_newsletterButton.SetActive(a_engagement == SocialEngagements.NEWSLETTER);
	}

	public void DisableAllButtons()
	{
		m_facebookConnectButton.SetActive(false);
		m_facebookLikeButton.SetActive(false);
		m_newsletterButton.SetActive(false);
	}

	#region Button Events

	public void OnFacebookConnectPressed()
	{
		// The null check avoids a NullReferenceException when the event has no handler.
		if (FacebookConnectPressed != null)
		{
			FacebookConnectPressed.Invoke();
		}
	}

	public void OnFacebookLikePressed()
	{
		if (FacebookLikePressed != null)
		{
			FacebookLikePressed.Invoke();
		}
	}

	public void OnNewsletterPressed()
	{
		if (NewsletterPressed != null)
		{
			NewsletterPressed.Invoke();
		}
	}

	#endregion
}
