using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// VIP reward map view, built in sections. Claim, VIP and home presses are reported through C#
/// events.
/// </summary>
public class VipPanelDisplay : MonoBehaviour
{
	private List<MapSection> m_mapSections = new List<MapSection>();

	public event Action<VipRewardUIDataItem.RewardItem> ClaimPressed;
	public event Action VipPressed;
	public event Action HomePressed;

	/// <summary>
	/// Empty until Populate has built the sections.
	/// </summary>
	public List<MapSection> MapSections
	{
		get
		{
			return m_mapSections;
		}
	}

	public void Populate(VipRewardUIDataContainer a_data)
	{
	}

	public void Repopulate(VipRewardUIDataContainer a_data, List<MapSection> a_sections)
	{
	}

	public void ReorderButtons(bool a_vipOwned, bool a_originLevelUp)
	{
	}

	#region Button Events

	public void OnClaimPressed(VipRewardUIDataItem.RewardItem a_rewardItem)
	{
		if (ClaimPressed != null)
		{
			ClaimPressed.Invoke(a_rewardItem);
		}
	}

	public void OnVipPressed()
	{
		if (VipPressed != null)
		{
			VipPressed.Invoke();
		}
	}

	public void OnHomePressed()
	{
		if (HomePressed != null)
		{
			HomePressed.Invoke();
		}
	}

	#endregion
}
