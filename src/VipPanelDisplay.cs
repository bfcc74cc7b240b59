using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// VIP reward map view, built in sections. Claim, VIP and home presses are reported through C#
/// events.
/// </summary>
public class VipPanelDisplay : MonoBehaviour
{
	[SerializeField]
	private GameObject m_vipButton;
	[SerializeField]
	private GameObject m_homeButton;
	[SerializeField]
	private Vector3 m_firstButtonPosition = new Vector3(-150f, 0f, 0f);
	[SerializeField]
	private Vector3 m_secondButtonPosition = new Vector3(150f, 0f, 0f);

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

	/// <summary>
	/// One section per level, lowest level first.
	/// </summary>
	public void Populate(VipRewardUIDataContainer a_data)
	{
		m_mapSections.Clear();
		List<int> t_levels = new List<int>(a_data.VipRewards.Keys);
		t_levels.Sort();
		foreach (int t_level in t_levels)
		{
			m_mapSections.Add(new MapSection { Level = t_level, Rewards = a_data.VipRewards[t_level].RewardItems });
		}
	}

	public void Repopulate(VipRewardUIDataContainer a_data, List<MapSection> a_sections)
	{
		foreach (MapSection t_section in a_sections)
		{
			t_section.Rewards = a_data.VipRewards[t_section.Level].RewardItems;
		}
	}

	/// <summary>
	/// The VIP button shows only while the pass is not owned; after a level-up it comes first, before
	/// the home button.
	/// </summary>
	public void ReorderButtons(bool a_vipOwned, bool a_originLevelUp)
	{
		m_vipButton.SetActive(!a_vipOwned);
		m_vipButton.transform.localPosition = a_originLevelUp ? m_firstButtonPosition : m_secondButtonPosition;
		m_homeButton.transform.localPosition = a_originLevelUp ? m_secondButtonPosition : m_firstButtonPosition;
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
