/*
 * Asks SignInService to sign in with "Facebook" and reports SUCCESS or FAILED once through
 * LogginStateChanged; a_origin is not read, and nothing is raised without subscribers.
 */
using System;
using UnityEngine;

/// <summary>
/// Facebook sign-in of the player.
/// </summary>
public class FacebookLogin : MonoBehaviour
{
	public event Action<FacebookLoginStatus> LogginStateChanged;

	public void LogIn(Origin a_origin)
	{
		FacebookLoginStatus t_status = SignInService.SignIn("Facebook") ? FacebookLoginStatus.SUCCESS : FacebookLoginStatus.FAILED;
		if (LogginStateChanged != null)
		{
			LogginStateChanged.Invoke(t_status);
		}
	}
}
