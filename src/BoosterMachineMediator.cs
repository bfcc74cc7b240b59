/*
 * Connects the booster machine panel to the message bus and to BoosterMachineManager. Bus handlers
 * are subscribed in Awake and removed in OnDestroy, so they stay live while the object is
 * disabled, whereas panel events are wired only between OnEnable and OnDisable. A purchase press
 * starts the machine animation, then crafting. When the panel reports a delivery finished, the
 * manager restores icon stacking and button states.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows and hides the booster machine panel on bus messages and hands its presses on: a purchase button to
/// BoosterMachineManager.CraftPowerUp, Go as ON_GO_POWERUP_PRESSED. SET_BOOSTER_NAME_TEXT names the delivered booster.
/// The panel starts hidden.
/// </summary>
public class BoosterMachineMediator : MonoBehaviour
{
	[SerializeField]
	private BoosterMachinePanel m_boosterMachinePanel;

	[SerializeField]
	private BoosterMachineManager m_boosterMachineManager;

	[SerializeField]
	private BoosterTokenManager m_boosterTokenManager;

	private MessageService m_messageService;

	private void Awake()
	{
		// Fetched in Awake, so the boot scene's MessageService must already be registered with
		// ServiceLocator; OnDestroy unsubscribes through this same reference.
		m_messageService = ServiceLocator.GetService<MessageService>();

		m_messageService.Subscribe("SHOW_BOOSTER_MACHINE_PANEL", ShowPanelHandler);
		m_messageService.Subscribe("HIDE_BOOSTER_MACHINE_PANEL", HidePanelHandler);
		m_messageService.Subscribe("SET_BOOSTER_NAME_TEXT", SetBoosterNameHandler);
	}

	private void OnEnable()
	{
		m_boosterMachinePanel.PurchaseButtonPressed += OnPurchaseButtonPressed;
		m_boosterMachinePanel.GoPressed += OnGoPressed;
		m_boosterMachinePanel.BoosterDeliveryFinished += OnBoosterDeliveryFinished;
	}

	private void OnDisable()
	{
		m_boosterMachinePanel.PurchaseButtonPressed -= OnPurchaseButtonPressed;
		m_boosterMachinePanel.GoPressed -= OnGoPressed;
		m_boosterMachinePanel.BoosterDeliveryFinished -= OnBoosterDeliveryFinished;
	}

	private void OnDestroy()
	{
		m_messageService.Unsubscribe("SHOW_BOOSTER_MACHINE_PANEL", ShowPanelHandler);
		m_messageService.Unsubscribe("HIDE_BOOSTER_MACHINE_PANEL", HidePanelHandler);
		m_messageService.Unsubscribe("SET_BOOSTER_NAME_TEXT", SetBoosterNameHandler);
	}

	private void Start()
	{
		// Start runs after every Awake in the scene, so the panel begins hidden whatever state it
		// was saved in.
		HidePanel();
	}

	private void ShowPanelHandler(params object[] a_data)
	{
		m_boosterMachinePanel.gameObject.SetActive(true);
		// The payload is positional: booster items, button items, then a flag; a sender with
		// another order or fewer than three values makes a cast or the index throw.
		m_boosterMachinePanel.Populate((List<BoosterUIDataItem>)a_data[0], (List<BoosterButtonUIDataItem>)a_data[1], (bool)a_data[2]);
	}

	private void HidePanelHandler(params object[] a_data)
	{
		HidePanel();
	}

	private void SetBoosterNameHandler(params object[] a_data)
	{
		m_boosterMachinePanel.SetBoosterNameText((BoosterType)a_data[0]);
	}

	private void HidePanel()
	{
		m_boosterMachinePanel.gameObject.SetActive(false);
	}

	private void OnPurchaseButtonPressed(BoosterMachineButtonType a_buttonType, int a_pressedTrigger)
	{
		// The pressed trigger only drives the animation; crafting gets the button type plus the
		// token manager and the panel's own icons and buttons, so the manager can update them.
		m_boosterMachinePanel.StartAnimatingBoosterMachine(a_pressedTrigger);
		m_boosterMachineManager.CraftPowerUp(new CraftableBoosterDataItem
		{
			BoosterMachineButtonType = a_buttonType,
			BoosterTokenManager = m_boosterTokenManager,
			UnlockedPowerUpIcon = m_boosterMachinePanel.unlockedPowerUpIcon,
			BoosterIcons = m_boosterMachinePanel.BoostersImage,
			TokenButton = m_boosterMachinePanel.TokenButton,
			AdButton = m_boosterMachinePanel.AdButton,
			GemButton = m_boosterMachinePanel.GemButton
		});
	}

	private void OnGoPressed()
	{
		m_messageService.Send(AppMessages.ON_GO_POWERUP_PRESSED);
	}

	/// <summary>
	/// The delivered booster takes its slot; the buy buttons open again while a slot is free, else Go.
	/// </summary>
	private void OnBoosterDeliveryFinished()
	{
		m_boosterMachineManager.SetBoosterIconStackingState(true, m_boosterMachinePanel.BoosterIcons);
		m_boosterMachineManager.SetButtonsInteractable(m_boosterMachinePanel.TokenButton, m_boosterMachinePanel.AdButton, m_boosterMachinePanel.GemButton, true, m_boosterMachinePanel.GoButton);
	}
}
