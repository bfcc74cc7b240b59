using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ProceduralPlatform settings for one environment: default size, outline, UVs and sprites.
/// </summary>
[Serializable]
public class PlatformEnvironmentData
{
	public EnvironmentType EnvironmentType;
	public Vector3 DefaultDimensions;
	public float OutlineWidth;
	/// <summary>
	/// U values the top and front textures may end on, within one repeat.
	/// </summary>
	public float[] UIntervals;
	public Rect TopSurfaceUVs;
	public Rect FrontSurfaceUVs;
	public Rect SideSurfaceUVs;
	public List<SpriteEnvironmentData> Sprites;
}
