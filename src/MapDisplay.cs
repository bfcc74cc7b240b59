using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws the VIP reward map: a road zigzagging up through the sections of the VIP panel, each one
/// section height per level above level 1, with the player's marker on the last section reached.
/// </summary>
public class MapDisplay : MonoBehaviour
{
	[SerializeField]
	private LineRenderer m_road;
	[SerializeField]
	private Transform m_playerMarker;
	[SerializeField]
	private float m_sectionHeight = 400f;
	[SerializeField]
	private float m_roadSwing = 200f;

	public void Populate(VipRewardUIDataContainer a_data, List<MapSection> a_sections)
	{
		for (int i = 0; i < a_sections.Count; i++)
		{
			Vector3 t_point = new Vector3(i % 2 == 0 ? -m_roadSwing : m_roadSwing, (a_sections[i].Level - 1) * m_sectionHeight, 0f);
			m_road.SetPosition(i, t_point);
			if (a_sections[i].Level <= a_data.CurrentLevel)
			{
				m_playerMarker.localPosition = t_point;
			}
		}
	}
}
