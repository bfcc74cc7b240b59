using System;
using UnityEngine;

/// <summary>
/// One surface of the road mesh: a strip along the road, width units across.
/// </summary>
[Serializable]
public class TerrainSurface
{
	public Material material;
	/// <summary>
	/// Depth of the top surface behind the road line, or height of the front surface below it.
	/// </summary>
	public float width;
}
