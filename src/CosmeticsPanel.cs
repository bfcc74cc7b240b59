using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Cosmetics grid view. Item and tap-to-unlock presses are reported through C# events.
/// </summary>
public class CosmeticsPanel : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI m_decoratorsLootBoxGemCostText;

	public event Action<CosmeticsUIDataItem> CosmeticItemPressed;
	public event Action<Tuple<CosmeticType, Rarity>, string> TapToUnlockPressed;

	public List<CosmeticsGroupUIDataItem> CosmeticUIItems { get; set; }

	public LocalisationData LocalisationData { get; set; }

	/// <summary>
	/// Fills the grid from CosmeticUIItems.
	/// </summary>
	public void SetItems()
	{
	}

	public void CosmeticTabPressed()
	{
	}

	public void SetDecoratorsLootBoxGemCost(int a_value)
	{
		m_decoratorsLootBoxGemCostText.text = a_value.ToString();
	}

	#region Button Events

	public void OnCosmeticItemPressed(CosmeticsUIDataItem a_item)
	{
		if (CosmeticItemPressed != null)
		{
			CosmeticItemPressed.Invoke(a_item);
		}
	}

	public void OnTapToUnlockPressed(Tuple<CosmeticType, Rarity> a_cosmetic, string a_itemID)
	{
		if (TapToUnlockPressed != null)
		{
			TapToUnlockPressed.Invoke(a_cosmetic, a_itemID);
		}
	}

	#endregion
}
