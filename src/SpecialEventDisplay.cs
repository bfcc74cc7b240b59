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
	private TextMeshProUGUI m_timerText;
	[SerializeField]
	private TextMeshProUGUI m_progressText;

	public event Action ChallengeButtonPressed;
	public event Action ClaimButtonPressed;

	/// <summary>
	/// While a challenge runs, the challenge button shows until it is completed, then the claim button.
	/// </summary>
	public void SetButton(bool a_isChallengeActive, bool a_isChallengeCompleted)
	{
		m_challengeButton.SetActive(a_isChallengeActive && !a_isChallengeCompleted);
		m_claimButton.SetActive(a_isChallengeActive && a_isChallengeCompleted);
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
