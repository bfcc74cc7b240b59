using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The maps work orders are run on.
/// </summary>
public class MapDataRepository : ScriptableObject
{
	[SerializeField]
	private List<MapData> m_maps = new List<MapData>();

	/// <summary>
	/// Null when no map has the id.
	/// </summary>
	public MapData GetMapDataByID(int a_id)
	{
		return this.m_maps.Find((MapData t_map) => t_map.ID == a_id);
	}
}
