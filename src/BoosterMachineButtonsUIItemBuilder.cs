using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the purchase buttons of the booster machine.
/// </summary>
public class BoosterMachineButtonsUIItemBuilder : MonoBehaviour
{
	public List<BoosterButtonUIDataItem> GetBoosterPurchaseButtonUIItems(bool a_isInteractable)
	{
		return new List<BoosterButtonUIDataItem>();
	}
}
