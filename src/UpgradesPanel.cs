using System;
using UnityEngine;

/// <summary>
/// Vehicle upgrade view; the purchase button reports the item it shows.
/// </summary>
public class UpgradesPanel : MonoBehaviour
{
	private UpgradeUIDataItem m_upgradeUIDataItem;

	public event Action<UpgradeUIDataItem> PurchaseUpgrade;

	public void SetItems(UpgradeUIDataItem a_item, bool a_resetItemAnimationsImmediately)
	{
		m_upgradeUIDataItem = a_item;
	}

	public void OnPurchasePressed()
	{
		if (PurchaseUpgrade != null)
		{
			PurchaseUpgrade.Invoke(m_upgradeUIDataItem);
		}
	}
}
