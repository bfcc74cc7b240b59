using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Actions of the settings screen.
/// </summary>
public class SettingsManager : MonoBehaviour
{
	private bool m_isGoogleSignedIn = false;

	/// <summary>
	/// Signs out when signed in, else asks the sign-in service.
	/// </summary>
	public void GoogleLogInOut()
	{
		m_isGoogleSignedIn = !m_isGoogleSignedIn && SignInService.SignIn("Google");
	}

	public void OpenPrivacyPolicy()
	{
		Application.OpenURL(GameConstants.URL_PRIVACY_POLICY);
	}

	public void OpenEmailSupport()
	{
		Application.OpenURL(GameConstants.EMAIL_SUPPORT);
	}

	public void OpenEmailFeedback()
	{
		Application.OpenURL(GameConstants.EMAIL_FEEDBACK);
	}

	public void OpenMoreGames()
	{
		Application.OpenURL(GameConstants.URL_MORE_GAMES);
	}

	public void OpenFAQ()
	{
		Application.OpenURL(GameConstants.URL_FAQ);
	}

	public void NewsletterSignup()
	{
		Application.OpenURL(GameConstants.URL_NEWSLETTER);
	}

	/// <summary>
	/// Asks the store to restore the purchases of earlier installs.
	/// </summary>
	public void RestorePurchase()
	{
		AppStore.RestorePurchases();
	}
}
