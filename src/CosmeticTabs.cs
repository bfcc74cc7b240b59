using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cosmetic slot tabs: one button per CosmeticType after NONE, in the enum's order.
/// </summary>
public class CosmeticTabs : MonoBehaviour
{
	[SerializeField]
	private List<Button> m_tabButtons;

	public event Action<CosmeticType> CosmeticTabPressed;

	/// <summary>
	/// The active tab's button is the one that cannot be pressed.
	/// </summary>
	public void SetActive(CosmeticType a_type)
	{
		for (int i = 0; i < m_tabButtons.Count; i++)
		{
			m_tabButtons[i].interactable = i + 1 != (int)a_type;
		}
	}

	public void OnTabPressed(CosmeticType a_type)
	{
		if (CosmeticTabPressed != null)
		{
			CosmeticTabPressed.Invoke(a_type);
		}
	}
}
