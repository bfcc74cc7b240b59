using System;
using IxvoVia.PopupManager;
using UnityEngine;

/// <summary>
/// The game's popups.
/// </summary>
public class PopupConfiguration : MonoBehaviour
{
	/// <summary>
	/// Alert with a title, a body and two buttons; a button closes it and runs its action.
	/// </summary>
	public void AlertPopup(string a_title, string a_body, string a_button1, string a_button2, Action a_onButton1, Action a_onButton2)
	{
		PopUpConfig t_config = new PopUpConfig();
		t_config.m_dressingType = PopupDressingType.GENERIC_LARGE_POPUP;
		t_config.m_closingOptions = PopUpClosingOption.TAP_DECISION_BUTTONS;
		t_config.m_priority = PopUpPriority.HIGH;
		t_config.SetTitleText(a_title);
		t_config.SetBodyText(a_body);
		t_config.m_firstButton = new PopUpButtonConfig(a_button1, a_onButton1, PopUpButtonColor.GREEN);
		t_config.m_secondButton = new PopUpButtonConfig(a_button2, a_onButton2, PopUpButtonColor.GREEN);
		PopUpManager.Instance.OpenPopUp(t_config);
	}
}
