using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Game over screen of a failed run. SHOW_GAME_OVER_PANEL (used boosters, gem cost to save them, booster machine
/// available, equipped boosters) shows the save-powerups panel when boosters were used, else the retry panel, and the
/// advert button, which hides itself when its timer runs out; its press sends ON_REFRESH_RUN_WATCH_AD_PRESSED.
/// Retry hides them and sends ON_RETRY_RUN_PRESSED (booster machine available); No sends
/// ON_CHANGE_WORKORDER_SELECT_STATE; the save-powerups panel's gem and advert buttons send ON_SAVE_POWERUPS_GEM_PRESSED
/// (gem cost) and ON_SAVE_POWERUPS_WATCH_AD_PRESSED. HIDE_GAME_OVER_PANEL hides them all; they start hidden.
/// </summary>
public class GameOverManager : MonoBehaviour
{
	[SerializeField]
	private GameOverRetryPanel m_retryPanel;

	[SerializeField]
	private GameOverSavePowerupsPanel m_savePowerupsPanel;

	[SerializeField]
	private Button m_adButton;

	[SerializeField]
	private Image m_adTimerFill;

	[SerializeField]
	private int m_adTimeOutSeconds = 10;

	private MessageService m_messageService;
	private GameOverAd m_gameOverAd;
	private int m_gemCost;
	private bool m_isBoosterMachineAvailable;

	private void Awake()
	{
		m_messageService = ServiceLocator.GetService<MessageService>();

		m_messageService.Subscribe("SHOW_GAME_OVER_PANEL", ShowPanelHandler);
		m_messageService.Subscribe("HIDE_GAME_OVER_PANEL", HidePanelHandler);
		m_adButton.onClick.AddListener(OnAdPressed);
		m_retryPanel.YesPressed += OnYesPressed;
		m_retryPanel.NoPressed += OnNoPressed;
		m_savePowerupsPanel.NoPressed += OnNoPressed;
		m_savePowerupsPanel.GemPressed += OnGemPressed;
		m_savePowerupsPanel.AdPressed += OnSavePowerupsAdPressed;
	}

	private void Start()
	{
		HidePanels();
	}

	private void OnDestroy()
	{
		m_messageService.Unsubscribe("SHOW_GAME_OVER_PANEL", ShowPanelHandler);
		m_messageService.Unsubscribe("HIDE_GAME_OVER_PANEL", HidePanelHandler);
	}

	private void Update()
	{
		if (m_gameOverAd != null)
		{
			m_gameOverAd.UpdateTimer();
		}
	}

	private void ShowPanelHandler(params object[] a_data)
	{
		List<BoosterUIDataItem> t_usedBoosters = (List<BoosterUIDataItem>)a_data[0];
		bool t_isSaveOffered = t_usedBoosters.Count > 0;
		m_gemCost = (int)a_data[1];
		m_isBoosterMachineAvailable = (bool)a_data[2];

		m_savePowerupsPanel.gameObject.SetActive(t_isSaveOffered);
		m_retryPanel.gameObject.SetActive(!t_isSaveOffered);
		if (t_isSaveOffered)
		{
			m_savePowerupsPanel.ResetPowerupContainers();
			m_savePowerupsPanel.SetUpButtonText((int)a_data[1]);
			m_savePowerupsPanel.SetPowerupSprites(t_usedBoosters);
		}
		else
		{
			m_retryPanel.ResetPowerupContainers();
			m_retryPanel.SetPowerupSprites((List<BoosterUIDataItem>)a_data[3]);
		}

		m_gameOverAd = new GameOverAd(m_adTimerFill, m_adTimeOutSeconds, 1f, m_adButton.gameObject);
		m_gameOverAd.ToggleAdPanel(true);
	}

	private void HidePanelHandler(params object[] a_data)
	{
		HidePanels();
	}

	private void HidePanels()
	{
		m_retryPanel.gameObject.SetActive(false);
		m_savePowerupsPanel.gameObject.SetActive(false);
		m_adButton.gameObject.SetActive(false);
		m_gameOverAd = null;
	}

	private void OnAdPressed()
	{
		m_messageService.Send(AppMessages.ON_REFRESH_RUN_WATCH_AD_PRESSED);
	}

	private void OnYesPressed()
	{
		HidePanels();
		m_messageService.Send(AppMessages.ON_RETRY_RUN_PRESSED, m_isBoosterMachineAvailable);
	}

	private void OnNoPressed()
	{
		m_messageService.Send(AppMessages.ON_CHANGE_WORKORDER_SELECT_STATE);
	}

	private void OnGemPressed()
	{
		m_messageService.Send(AppMessages.ON_SAVE_POWERUPS_GEM_PRESSED, m_gemCost);
	}

	private void OnSavePowerupsAdPressed()
	{
		m_messageService.Send(AppMessages.ON_SAVE_POWERUPS_WATCH_AD_PRESSED);
	}
}
