using System;
using System.Collections.Generic;

/// <summary>
/// A road map: its spline, decoration clones and obstacles.
/// </summary>
[Serializable]
public class MapData
{
	public int ID;
	public string Name;
	public SplineData SplineData;
	public PrefabPoolData PrefabPoolData;
	public List<ObstacleData> ObstaclesData;
}
