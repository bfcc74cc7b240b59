using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A live decoration prefab and its clones along the road.
/// </summary>
public class Prefab
{
	public GameObject prefabToClone;
	public List<Clone> clones = new List<Clone>();

	public Prefab(TerrainData a_terrainData, ChunkPool a_chunkPool, GameObject a_prefabToClone)
	{
		prefabToClone = a_prefabToClone;
	}

	public void InsertClone(Vector3 a_position, Quaternion a_rotation, float a_offset)
	{
	}

	public void DeleteClone(int a_index)
	{
	}

	public void DuplicateClone(int a_index)
	{
	}

	/// <summary>
	/// Deletes the clones whose local x lies between a_min and a_max.
	/// </summary>
	public void DeleteClonesBetween(float a_min, float a_max)
	{
	}

	public void DeleteAllClones()
	{
	}
}
