using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Saved road decorations: each prefab with its clone placements.
/// </summary>
public class PrefabPoolData : ScriptableObject
{
	public List<PrefabData> prefabsData = new List<PrefabData>();
}
