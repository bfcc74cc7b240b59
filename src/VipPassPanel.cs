using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// VIP pass purchase popup: how many rewards are already earned and how many are still to come, the
/// cost, and the Next button that waits for the reward stacks.
/// </summary>
public class VipPassPanel : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI m_costText;
	[SerializeField]
	private TextMeshProUGUI m_earnedRewardsText;
	[SerializeField]
	private TextMeshProUGUI m_nextRewardsText;
	[SerializeField]
	private GameObject m_stacks;
	[SerializeField]
	private GameObject m_nextButton;

	public event Action AnimatedIn;
	public event Action PurchasePressed;
	public event Action SkipPressed;

	/// <summary>
	/// The stacks and the Next button stay hidden until ShowStacks and ShowNextButton.
	/// </summary>
	public void Populate(List<VipRewardUIDataItem.RewardItem> a_previous, List<VipRewardUIDataItem.RewardItem> a_next, string a_cost)
	{
		m_costText.text = a_cost;
		m_earnedRewardsText.text = a_previous.Count.ToString();
		m_nextRewardsText.text = a_next.Count.ToString();
		m_stacks.SetActive(false);
		m_nextButton.SetActive(false);
	}

	public void RefreshCost(string a_cost)
	{
		m_costText.text = a_cost;
	}

	public void ShowStacks()
	{
		m_stacks.SetActive(true);
	}

	public void ShowNextButton(bool a_show)
	{
		m_nextButton.SetActive(a_show);
	}

	/// <summary>
	/// Called by an animation event once the popup has animated in.
	/// </summary>
	public void AnimEvent_OnAnimatedIn()
	{
		if (AnimatedIn != null)
		{
			AnimatedIn.Invoke();
		}
	}

	#region Button Events

	public void OnPurchasePressed()
	{
		if (PurchasePressed != null)
		{
			PurchasePressed.Invoke();
		}
	}

	public void OnSkipPressed()
	{
		if (SkipPressed != null)
		{
			SkipPressed.Invoke();
		}
	}

	#endregion
}
