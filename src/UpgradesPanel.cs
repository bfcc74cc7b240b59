using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Vehicle upgrade view: the next level, its gold cost, the tokens owned of each type against the
/// cost per type; the purchase button reports the item it shows.
/// </summary>
public class UpgradesPanel : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI m_levelText;
	[SerializeField]
	private TextMeshProUGUI m_goldCostText;
	[SerializeField]
	private List<TextMeshProUGUI> m_tokenTexts;
	[SerializeField]
	private Button m_purchaseButton;
	[SerializeField]
	private Animator m_animator;

	private readonly int m_refreshTrigger = Animator.StringToHash("refresh");

	private UpgradeUIDataItem m_upgradeUIDataItem;

	public event Action<UpgradeUIDataItem> PurchaseUpgrade;

	/// <summary>
	/// Only an affordable level-up can be bought. The items animate to their new values unless
	/// a_resetItemAnimationsImmediately.
	/// </summary>
	public void SetItems(UpgradeUIDataItem a_item, bool a_resetItemAnimationsImmediately)
	{
		m_upgradeUIDataItem = a_item;
		m_levelText.text = a_item.UnlockLevel.ToString();
		m_goldCostText.text = a_item.GoldCost.ToString();
		for (int i = 0; i < m_tokenTexts.Count && i < a_item.TokensOwned.Count; i++)
		{
			m_tokenTexts[i].text = a_item.TokensOwned[i] + "/" + a_item.TokenCostPerType;
		}
		m_purchaseButton.interactable = a_item.IsUpgradeReady;

		if (a_resetItemAnimationsImmediately)
		{
			m_animator.Rebind();
		}
		else
		{
			m_animator.SetTrigger(m_refreshTrigger);
		}
	}

	public void OnPurchasePressed()
	{
		if (PurchaseUpgrade != null)
		{
			PurchaseUpgrade.Invoke(m_upgradeUIDataItem);
		}
	}
}
