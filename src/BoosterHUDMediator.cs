using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The HUD's booster buttons: SHOW_HUD_BOOSTERS gives each button one of the run's boosters (a button left over is
/// hidden), START_BOOSTER_BUTTON_FILL presses the button of that booster and starts its ring, and each frame moves the
/// rings on. A button's click sends ON_LAUNCH_BOOSTER_PRESSED with its booster. The rings hold while the run is paused.
/// </summary>
public class BoosterHUDMediator : MonoBehaviour
{
	[SerializeField]
	private List<BoosterHUDButton> m_boosterButtons;

	/// <summary>
	/// Time.time when the run was paused, below zero while it is not.
	/// </summary>
	private float m_pausedAt = -1f;

	private void Awake()
	{
		MessageService t_messageService = ServiceLocator.GetService<MessageService>();

		t_messageService.Subscribe("SHOW_HUD_BOOSTERS", ShowBoostersHandler);
		t_messageService.Subscribe("START_BOOSTER_BUTTON_FILL", StartButtonFillHandler);
		t_messageService.Subscribe("GAME_PAUSE_STATE", PauseHandler);
		t_messageService.Subscribe("GAME_PLAY_STATE", ResumeHandler);
		m_boosterButtons.ForEach((BoosterHUDButton t_button) => t_button.Button.onClick.AddListener(() => t_messageService.Send(AppMessages.ON_LAUNCH_BOOSTER_PRESSED, t_button.BoosterType)));
	}

	private void OnDestroy()
	{
		MessageService t_messageService = ServiceLocator.GetService<MessageService>();

		t_messageService.Unsubscribe("SHOW_HUD_BOOSTERS", ShowBoostersHandler);
		t_messageService.Unsubscribe("START_BOOSTER_BUTTON_FILL", StartButtonFillHandler);
		t_messageService.Unsubscribe("GAME_PAUSE_STATE", PauseHandler);
		t_messageService.Unsubscribe("GAME_PLAY_STATE", ResumeHandler);
	}

	private void Update()
	{
		if (m_pausedAt < 0f)
		{
			m_boosterButtons.ForEach((BoosterHUDButton t_button) => t_button.AnimateFill());
		}
	}

	private void ShowBoostersHandler(params object[] a_data)
	{
		List<BoosterUIDataItem> t_boosters = (List<BoosterUIDataItem>)a_data[0];
		m_pausedAt = -1f;
		for (int i = 0; i < m_boosterButtons.Count; i++)
		{
			m_boosterButtons[i].gameObject.SetActive(i < t_boosters.Count);
			if (i < t_boosters.Count)
			{
				m_boosterButtons[i].SetType(t_boosters[i].Type);
				m_boosterButtons[i].SetIcon(t_boosters[i].Sprite);
				m_boosterButtons[i].SetButtonEnabled(true);
			}
		}
	}

	/// <summary>
	/// a_data[0] is the duration in seconds, a_data[1] the BoosterType.
	/// </summary>
	private void StartButtonFillHandler(params object[] a_data)
	{
		BoosterHUDButton t_button = m_boosterButtons.Find((BoosterHUDButton t_candidate) => t_candidate.BoosterType == (BoosterType)a_data[1]);
		t_button.SetButtonEnabled(false);
		t_button.SetFillDuration((float)a_data[0]);
		t_button.SetFillAnimationActive(Time.time);
	}

	private void PauseHandler(params object[] a_data)
	{
		m_pausedAt = Time.time;
	}

	/// <summary>
	/// Each ring's start moves on by the paused time, so it goes on from where it held.
	/// </summary>
	private void ResumeHandler(params object[] a_data)
	{
		if (m_pausedAt >= 0f)
		{
			m_boosterButtons.ForEach((BoosterHUDButton t_button) => t_button.SetTimerPauseDelta(Time.time - m_pausedAt));
			m_pausedAt = -1f;
		}
	}
}
