using System;

/// <summary>
/// An obstacle saved with a map.
/// </summary>
[Serializable]
public class ObstacleData
{
}
