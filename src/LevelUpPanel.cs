using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Level-up confirmation view. It reports when its show animation has played and when it is
/// closed.
/// </summary>
public class LevelUpPanel : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI m_levelText;

	public event Action HideLevelup;
	public event Action ShowLevelup;

	public void SetItems(UpgradeUIDataItem a_item)
	{
		m_levelText.text = a_item.UnlockLevel.ToString();
	}

	/// <summary>
	/// Called by an animation event once the panel has animated in.
	/// </summary>
	public void AnimEvent_OnLevelupShown()
	{
		if (ShowLevelup != null)
		{
			ShowLevelup.Invoke();
		}
	}

	/// <summary>
	/// The close button hides the panel before reporting it.
	/// </summary>
	public void OnClosePressed()
	{
		gameObject.SetActive(false);

		if (HideLevelup != null)
		{
			HideLevelup.Invoke();
		}
	}
}
