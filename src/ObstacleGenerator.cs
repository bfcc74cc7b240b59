using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns a map's obstacles under this object and keeps the live ones. A platform obstacle is a
/// copy of the platform prefab, built to its data's size in the map's environment.
/// </summary>
public class ObstacleGenerator : MonoBehaviour
{
	[SerializeField]
	private ProceduralPlatform m_platformPrefab;

	private List<Obstacle> m_activeObstacles;
	private List<ObstacleData> m_obstaclesData;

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

	/// <summary>
	/// A new obstacle at the origin; its Save adds it to the map loaded last.
	/// </summary>
	public Obstacle CreateObstacle(ObstacleType a_type, Action<Obstacle> a_onSaveClicked, string a_mapName, EnvironmentData a_environmentData)
	{
		ObstacleData t_data = new ObstacleData();
		t_data.Type = a_type;
		return Create(t_data, a_environmentData);
	}

	/// <summary>
	/// Destroys the obstacles of the map before.
	/// </summary>
	public void CreateObstacles(List<ObstacleData> a_obstacles, Action<Obstacle> a_onSaveClicked, string a_mapName, EnvironmentData a_environmentData)
	{
		if (m_activeObstacles != null)
		{
			foreach (Obstacle t_obstacle in m_activeObstacles)
			{
				Destroy(t_obstacle.gameObject);
			}
		}
		m_activeObstacles = new List<Obstacle>();
		m_obstaclesData = a_obstacles;
		foreach (ObstacleData t_data in a_obstacles)
		{
			Create(t_data, a_environmentData);
		}
	}

	/// <summary>
	/// The live obstacles whose local x lies between a_min and a_max.
	/// </summary>
	public List<Obstacle> GetIfPositionedBetweenRange(float a_min, float a_max)
	{
		return m_activeObstacles.FindAll((Obstacle t_obstacle) => t_obstacle.transform.localPosition.x >= a_min && t_obstacle.transform.localPosition.x <= a_max);
	}

	private Obstacle Create(ObstacleData a_data, EnvironmentData a_environmentData)
	{
		ProceduralPlatform t_platform = Instantiate(m_platformPrefab, transform);
		t_platform.UpdatePlatform(a_data.Width, a_data.Height, a_environmentData);
		Obstacle t_obstacle = t_platform.gameObject.AddComponent<Obstacle>();
		t_obstacle.Setup(a_data, m_obstaclesData);
		m_activeObstacles.Add(t_obstacle);
		return t_obstacle;
	}
}
