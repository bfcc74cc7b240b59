/*
 * Starts a Facebook login through FacebookLogin with the Origin that callers put in a_data[0]; a
 * missing or non-Origin value throws at the cast.
 */
using UnityEngine;

public class LogInFacebookCommand : AbstractCommand
{
	private FacebookLogin m_facebookLogin;
	public LogInFacebookCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
		: base(a_targetMessage, a_dependancyContainer)
	{
		m_facebookLogin = a_dependancyContainer.Get<FacebookLogin> ();
	}

	protected override void Execute (object[] a_data)
	{
		Origin origin = (Origin)a_data [0];
		m_facebookLogin.LogIn(origin);
	}
}
