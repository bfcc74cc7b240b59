using System;
using UnityEngine;

/// <summary>
/// An obstacle saved with a map: its kind, its position local to the map and, for a platform, its
/// size.
/// </summary>
[Serializable]
public class ObstacleData
{
	public ObstacleType Type;
	public Vector3 Position;
	public float Width = 2f;
	public float Height = 1f;
}
