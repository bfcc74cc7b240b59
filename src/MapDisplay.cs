using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws the VIP reward map along the sections of the VIP panel.
/// </summary>
public class MapDisplay : MonoBehaviour
{
	public void Populate(VipRewardUIDataContainer a_data, List<MapSection> a_sections)
	{
	}
}
