using UnityEngine;

/// <summary>
/// Actions of the settings screen.
/// </summary>
public class SettingsManager : MonoBehaviour
{
	public void GoogleLogInOut()
	{
	}

	public void OpenPrivacyPolicy()
	{
	}

	public void OpenEmailSupport()
	{
	}

	public void OpenEmailFeedback()
	{
	}

	public void OpenMoreGames()
	{
	}

	public void OpenFAQ()
	{
	}

	public void NewsletterSignup()
	{
	}

	public void RestorePurchase()
	{
	}
}
