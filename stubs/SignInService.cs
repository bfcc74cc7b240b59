// Stand-in for the platforms' sign-in services, Facebook and Google Play (no account server is here): every sign-in
// is refused; the attempts are kept, by provider, and printed.
using System.Collections.Generic;
using UnityEngine;

public static class SignInService
{
	/// <summary>
	/// The providers asked, oldest first.
	/// </summary>
	public static readonly List<string> Attempts = new List<string>();

	/// <summary>
	/// False: the sign-in is refused.
	/// </summary>
	public static bool SignIn(string a_provider)
	{
		Attempts.Add(a_provider);
		Debug.Log("SignIn: " + a_provider + " sign-in refused (no account server here)");
		return false;
	}
}
