using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An obstacle placed on a map, tied to its entry in the map's obstacle list.
/// </summary>
public class Obstacle : MonoBehaviour
{
	private ObstacleData m_data;
	private List<ObstacleData> m_mapObstacles;

	public void Setup(ObstacleData a_data, List<ObstacleData> a_mapObstacles)
	{
		m_data = a_data;
		m_mapObstacles = a_mapObstacles;
		transform.localPosition = a_data.Position;
	}

	public void Pause()
	{
		enabled = false;
	}

	public void UnPause()
	{
		enabled = true;
	}

	/// <summary>
	/// Writes the obstacle's placement back into its map's data, adding a new obstacle to the map's
	/// list.
	/// </summary>
	public void Save()
	{
		m_data.Position = transform.localPosition;
		if (!m_mapObstacles.Contains(m_data))
		{
			m_mapObstacles.Add(m_data);
		}
	}

	/// <summary>
	/// a_position is local to the map.
	/// </summary>
	public void SetPosition(Vector3 a_position)
	{
		transform.localPosition = a_position;
	}
}
