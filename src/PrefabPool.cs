using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The live decoration prefabs placed along the road.
/// </summary>
public class PrefabPool
{
	public List<Prefab> prefabs = new List<Prefab>();

	private TerrainData m_terrainData;
	private ChunkPool m_chunkPool;

	public PrefabPool(TerrainData a_terrainData, ChunkPool a_chunkPool)
	{
		m_terrainData = a_terrainData;
		m_chunkPool = a_chunkPool;
	}

	public void InsertPrefab(GameObject a_prefabToClone)
	{
		prefabs.Add(new Prefab(m_terrainData, m_chunkPool, a_prefabToClone));
	}

	public void DeletePrefab(int a_index)
	{
		prefabs[a_index].DeleteAllClones();
		prefabs.RemoveAt(a_index);
	}

	public void DeleteAllPrefabs()
	{
		DeleteAllPrefabClones();
		prefabs.Clear();
	}

	public void DeleteAllPrefabClones()
	{
		foreach (Prefab t_prefab in prefabs)
		{
			t_prefab.DeleteAllClones();
		}
	}

	public void DeleteAllPrefabClonesBetween(float a_min, float a_max)
	{
		foreach (Prefab t_prefab in prefabs)
		{
			t_prefab.DeleteClonesBetween(a_min, a_max);
		}
	}

	public void DeleteAllPrefabClonesInChunk(int a_chunkIndex)
	{
		List<Vector3> t_points = m_chunkPool.chunks[a_chunkIndex].points;
		DeleteAllPrefabClonesBetween(t_points[0].x, t_points[t_points.Count - 1].x);
	}

	/// <summary>
	/// Puts every clone back on the road, wherever it was moved to from outside.
	/// </summary>
	public void AdjustAllPrefabClonesOutside()
	{
		foreach (Prefab t_prefab in prefabs)
		{
			foreach (Clone t_clone in t_prefab.clones)
			{
				t_clone.Adjust();
			}
		}
	}

	/// <summary>
	/// The clones of every prefab whose local x lies between a_min and a_max.
	/// </summary>
	public List<Clone> GetAllPrefabClonesBetween(float a_min, float a_max)
	{
		List<Clone> t_clones = new List<Clone>();
		foreach (Prefab t_prefab in prefabs)
		{
			t_clones.AddRange(t_prefab.clones.FindAll((Clone t_clone) => t_clone.IsBetween(a_min, a_max)));
		}
		return t_clones;
	}
}
