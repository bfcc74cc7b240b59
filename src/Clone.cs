using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A live copy of a decoration prefab under the map's object, kept offset above the road below it.
/// </summary>
public class Clone
{
	public GameObject gameObject;
	/// <summary>
	/// Height kept above the road surface.
	/// </summary>
	public float offset;

	private ChunkPool m_chunkPool;

	public Clone(TerrainData a_terrainData, ChunkPool a_chunkPool, GameObject a_prefabToClone, Vector3 a_position, Quaternion a_rotation, float a_offset)
	{
		m_chunkPool = a_chunkPool;
		gameObject = Object.Instantiate(a_prefabToClone, a_chunkPool.parent);
		Update(a_position, a_rotation, a_prefabToClone.transform.localScale, a_offset);
	}

	/// <summary>
	/// Sets the local transform and offset, then puts the clone back on the road, so only the
	/// position's x counts.
	/// </summary>
	public void Update(Vector3 a_position, Quaternion a_rotation, Vector3 a_scale, float a_offset)
	{
		gameObject.transform.localPosition = a_position;
		gameObject.transform.localRotation = a_rotation;
		gameObject.transform.localScale = a_scale;
		offset = a_offset;
		Adjust();
	}

	/// <summary>
	/// Puts the clone offset above the road at its x, between the chunk's two nearest points; a
	/// clone beyond either end of the road stays where it is.
	/// </summary>
	public void Adjust()
	{
		Vector3 t_position = gameObject.transform.localPosition;
		int t_chunkIndex = m_chunkPool.GetChunkIndex(t_position.x);
		if (t_chunkIndex < 0)
		{
			return;
		}
		List<Vector3> t_points = m_chunkPool.chunks[t_chunkIndex].points;
		int t_next = 1;
		while (t_next < t_points.Count - 1 && t_points[t_next].x < t_position.x)
		{
			t_next++;
		}
		Vector3 t_from = t_points[t_next - 1];
		Vector3 t_to = t_points[t_next];
		float t_lerp = t_to.x > t_from.x ? (t_position.x - t_from.x) / (t_to.x - t_from.x) : 0;
		t_position.y = t_from.y + (t_to.y - t_from.y) * t_lerp + offset;
		gameObject.transform.localPosition = t_position;
	}

	public bool IsBetween(float a_min, float a_max)
	{
		float t_x = gameObject.transform.localPosition.x;
		return t_x >= a_min && t_x <= a_max;
	}
}
