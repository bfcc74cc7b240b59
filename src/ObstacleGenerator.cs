using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns a map's obstacles and keeps the live ones.
/// </summary>
public class ObstacleGenerator : MonoBehaviour
{
	private List<Obstacle> m_activeObstacles;

	/// <summary>
	/// Null until CreateObstacles has run.
	/// </summary>
	public List<Obstacle> ActiveObstacles
	{
		get
		{
			return m_activeObstacles;
		}
	}

	public Obstacle CreateObstacle(ObstacleType a_type, Action<Obstacle> a_onSaveClicked, string a_mapName, EnvironmentData a_environmentData)
	{
		return null;
	}

	public void CreateObstacles(List<ObstacleData> a_obstacles, Action<Obstacle> a_onSaveClicked, string a_mapName, EnvironmentData a_environmentData)
	{
		m_activeObstacles = new List<Obstacle>();
	}

	/// <summary>
	/// The live obstacles whose local x lies between a_min and a_max.
	/// </summary>
	public List<Obstacle> GetIfPositionedBetweenRange(float a_min, float a_max)
	{
		return new List<Obstacle>();
	}
}
