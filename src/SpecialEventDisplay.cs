using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Special event button on the order board: challenge or claim mode, timer and progress texts.
/// Presses are reported through C# events.
/// </summary>
public class SpecialEventDisplay : MonoBehaviour
{
	[SerializeField]
	private GameObject m_challengeButton;
	[SerializeField]
	private GameObject m_claimButton;
	[SerializeField]
	private GameObject m_eventOverLabel;
	[SerializeField]
	private TextMeshProUGUI m_timerText;
	[SerializeField]
	private TextMeshProUGUI m_progressText;

	public event Action ChallengeButtonPressed;
	public event Action ClaimButtonPressed;

	/// <summary>
	/// The challenge button and the claim button take turns; the event-over label shows on its own
	/// flag.
	/// </summary>
	public void SetButton(bool a_isEventOverButton, bool a_isChallengeButton)
	{
		m_eventOverLabel.SetActive(a_isEventOverButton);
		m_challengeButton.SetActive(a_isChallengeButton);
		m_claimButton.SetActive(!a_isChallengeButton);
	}

	public void UpdateTimer(string a_hoursMins)
	{
		m_timerText.text = a_hoursMins;
	}

	public void UpdateProgress(string a_progress)
	{
		m_progressText.text = a_progress;
	}

	#region Button Events

	public void OnChallengePressed()
	{
		if (ChallengeButtonPressed != null)
		{
			ChallengeButtonPressed.Invoke();
		}
	}

	public void OnClaimPressed()
	{
		if (ClaimButtonPressed != null)
		{
			ClaimButtonPressed.Invoke();
		}
	}

	#endregion
}
