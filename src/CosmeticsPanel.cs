using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cosmetics grid view: a tile per cosmetic, greyed while locked. Item and tap-to-unlock presses are
/// reported through C# events.
/// </summary>
public class CosmeticsPanel : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI m_decoratorsLootBoxGemCostText;
	[SerializeField]
	private Transform m_grid;
	[SerializeField]
	private Image m_tilePrefab;
	[SerializeField]
	private Color m_lockedColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	public event Action<CosmeticsUIDataItem> CosmeticItemPressed;
	public event Action<Tuple<CosmeticType, Rarity>, string> TapToUnlockPressed;

	public List<CosmeticsGroupUIDataItem> CosmeticUIItems { get; set; }

	public LocalisationData LocalisationData { get; set; }

	/// <summary>
	/// Fills the grid from CosmeticUIItems, group by group; each tile is named by its item's ID.
	/// </summary>
	public void SetItems()
	{
		for (int i = m_grid.childCount - 1; i >= 0; i--)
		{
			Destroy(m_grid.GetChild(i).gameObject);
		}
		foreach (CosmeticsGroupUIDataItem t_group in CosmeticUIItems)
		{
			foreach (CosmeticsUIDataItem t_item in t_group.Items)
			{
				Image t_tile = Instantiate(m_tilePrefab, m_grid);
				t_tile.name = t_item.GameItem.ItemID;
				t_tile.sprite = t_item.Icon;
				t_tile.color = t_item.IsOwned ? Color.white : m_lockedColor;
			}
		}
	}

	/// <summary>
	/// A new tab's grid starts scrolled to the top.
	/// </summary>
	public void CosmeticTabPressed()
	{
		m_grid.localPosition = Vector3.zero;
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
