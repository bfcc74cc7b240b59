using System;
using UnityEngine;

/// <summary>
/// The game's popups.
/// </summary>
public class PopupConfiguration : MonoBehaviour
{
	/// <summary>
	/// Alert with a title, a body and two buttons.
	/// </summary>
	public void AlertPopup(string a_title, string a_body, string a_button1, string a_button2, Action a_onButton1, Action a_onButton2)
	{
	}
}
