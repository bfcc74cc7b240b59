using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The live decoration prefabs placed along the road.
/// </summary>
public class PrefabPool
{
	public List<Prefab> prefabs = new List<Prefab>();

	public PrefabPool(TerrainData a_terrainData, ChunkPool a_chunkPool)
	{
	}

	public void InsertPrefab(GameObject a_prefabToClone)
	{
	}

	public void DeletePrefab(int a_index)
	{
	}

	public void DeleteAllPrefabs()
	{
	}

	public void DeleteAllPrefabClones()
	{
	}

	public void DeleteAllPrefabClonesBetween(float a_min, float a_max)
	{
	}

	public void DeleteAllPrefabClonesInChunk(int a_chunkIndex)
	{
	}

	/// <summary>
	/// Puts back on the road every clone that has left it.
	/// </summary>
	public void AdjustAllPrefabClonesOutside()
	{
	}

	/// <summary>
	/// The clones of every prefab whose local x lies between a_min and a_max.
	/// </summary>
	public List<Clone> GetAllPrefabClonesBetween(float a_min, float a_max)
	{
		return new List<Clone>();
	}
}
