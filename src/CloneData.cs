using System;
using UnityEngine;

/// <summary>
/// One clone placement, local to the map.
/// </summary>
[Serializable]
public class CloneData
{
	public Vector3 position;
	public Quaternion rotation;
	public Vector3 scale;
	public float offset;
}
