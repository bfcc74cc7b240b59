using System;
using UnityEngine;

/// <summary>
/// One surface of the road mesh.
/// </summary>
[Serializable]
public class TerrainSurface
{
	public Material material;
}
