using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Progress toward the next upgrade: one token bar per token type and the gold bar.
/// </summary>
public class UpgradeProgressDisplay : MonoBehaviour
{
	[SerializeField]
	private List<Image> m_tokenBars;
	[SerializeField]
	private Image m_goldBar;
	[SerializeField]
	private TextMeshProUGUI m_goldBarText;

	public UpgradeUIDataItem UpgradeUIDataItem { get; set; }

	/// <summary>
	/// Bar i shows the tokens owned of type i against the cost per type.
	/// </summary>
	public void PopulateItems(int a_tokenCostPerType, List<int> a_tokensOwned)
	{
		for (int i = 0; i < m_tokenBars.Count && i < a_tokensOwned.Count; i++)
		{
			m_tokenBars[i].fillAmount = (float)a_tokensOwned[i] / a_tokenCostPerType;
		}
	}

	public void SetUpGoldBarText(int a_goldCost)
	{
		m_goldBarText.text = a_goldCost.ToString();
	}

	public void ForceGoldBarFill(int a_goldOwned, int a_goldCost)
	{
		m_goldBar.fillAmount = (float)a_goldOwned / a_goldCost;
	}

	/// <summary>
	/// a_onFinished, when given, is called once the bar shows the new amount.
	/// </summary>
	public void PopulateGoldBar(int a_goldOwned, int a_goldCost, bool a_animate, Action a_onFinished)
	{
		ForceGoldBarFill(a_goldOwned, a_goldCost);

		if (a_onFinished != null)
		{
			a_onFinished();
		}
	}
}
