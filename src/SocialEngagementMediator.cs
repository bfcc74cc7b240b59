/*
 * Connects a social-engagement display to the message bus in both directions. Bus messages pick
 * which engagement button is shown, and each button press goes back out as one shared request
 * tagged with the engagement kind and the social-button origin. Bus handlers live from Awake to
 * OnDestroy, so the display keeps updating while this component is disabled, but presses are
 * forwarded only while it is enabled.
 */
using UnityEngine;

public class SocialEngagementMediator : MonoBehaviour
{
	[SerializeField]
	private SocialEngagementDisplay m_socialEngagementDisplay;

	private MessageService m_messageService;

	private void Awake()
	{
		m_messageService = ServiceLocator.GetService<MessageService>();
		// This is subscribed once in Awake and removed in OnDestroy. Button events, by contrast,
		// follow OnEnable/OnDisable.
		m_messageService.Subscribe("UPDATE_SOCIAL_ENGAGEMENT_BUTTON", DisplayChosenSocialEngagementButton);
	}

	private void OnEnable()
	{
		m_socialEngagementDisplay.FacebookConnectPressed += FacebookConnectPressed;
		m_socialEngagementDisplay.FacebookLikePressed += FacebookLikePressed;
		m_socialEngagementDisplay.NewsletterPressed += NewsletterPressed;
	}

	private void OnDisable()
	{
		m_socialEngagementDisplay.FacebookConnectPressed -= FacebookConnectPressed;
		m_socialEngagementDisplay.FacebookLikePressed -= FacebookLikePressed;
		m_socialEngagementDisplay.NewsletterPressed -= NewsletterPressed;
	}

	private void OnDestroy()
	{
		m_messageService.Unsubscribe("UPDATE_SOCIAL_ENGAGEMENT_BUTTON", DisplayChosenSocialEngagementButton);
	}

	private void DisplayChosenSocialEngagementButton(params object[] a_data)
	{
		// An empty payload means no engagement is offered, so every button is hidden. Otherwise
		// only the first element is read, and it must be a boxed SocialEngagements value.
		if (a_data.Length > 0)
		{
			SocialEngagements enagement = (SocialEngagements)a_data[0];
			m_socialEngagementDisplay.SetActiveButton(enagement);
		}
		else
		{
			m_socialEngagementDisplay.DisableAllButtons();
		}
	}

	private void FacebookConnectPressed()
	{
		m_messageService.Send("OPEN_SOCIAL_PROMPT_OR_NOT", SocialEngagements.FB_CONNECT, Origin.SOCIAL_BUTTON);
	}

	private void FacebookLikePressed()
	{
		m_messageService.Send("OPEN_SOCIAL_PROMPT_OR_NOT", SocialEngagements.FB_LIKE, Origin.SOCIAL_BUTTON);
	}

	private void NewsletterPressed()
	{
		m_messageService.Send("OPEN_SOCIAL_PROMPT_OR_NOT", SocialEngagements.NEWSLETTER, Origin.SOCIAL_BUTTON);
	}
}
