/*
 * Toggles the restore purchases popup with the bool in a_data[0], then calls
 * SettingsManager.RestorePurchase; the restore runs whatever the toggle value is, including false.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Assertions;

public class RestorePurchaseCommand : AbstractCommand
{
    private SettingsManager m_settingsManager;

	public RestorePurchaseCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
		: base(a_targetMessage, a_dependancyContainer)
	{
        m_settingsManager = a_dependancyContainer.Get<SettingsManager>();
    }

	protected override void Execute(object[] a_data)
	{
        // Open confirmation popup

        bool toggle = (bool)a_data[0];
        m_messageService.Send("TOGGLE_RESTORE_PURCHASES_POPUP", toggle);


        // Perform restore
        m_settingsManager.RestorePurchase();
	}
}
