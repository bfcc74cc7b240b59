using UnityEngine;

/// <summary>
/// A live copy of a decoration prefab standing on the road.
/// </summary>
public class Clone
{
	public GameObject gameObject;
	/// <summary>
	/// Distance kept from the road surface.
	/// </summary>
	public float offset;

	public Clone(TerrainData a_terrainData, ChunkPool a_chunkPool, GameObject a_prefabToClone, Vector3 a_position, Quaternion a_rotation, float a_offset)
	{
		offset = a_offset;
	}

	public void Update(Vector3 a_position, Quaternion a_rotation, Vector3 a_scale, float a_offset)
	{
	}

	/// <summary>
	/// Puts the clone back on the road below it.
	/// </summary>
	public void Adjust()
	{
	}
}
