using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One decoration prefab and where its clones stand.
/// </summary>
[Serializable]
public class PrefabData
{
	public GameObject prefabToClone;
	public List<CloneData> clonesData = new List<CloneData>();
}
