using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A live decoration prefab and its clones along the road.
/// </summary>
public class Prefab
{
	public GameObject prefabToClone;
	public List<Clone> clones = new List<Clone>();

	private TerrainData m_terrainData;
	private ChunkPool m_chunkPool;

	public Prefab(TerrainData a_terrainData, ChunkPool a_chunkPool, GameObject a_prefabToClone)
	{
		m_terrainData = a_terrainData;
		m_chunkPool = a_chunkPool;
		prefabToClone = a_prefabToClone;
	}

	public void InsertClone(Vector3 a_position, Quaternion a_rotation, float a_offset)
	{
		clones.Add(new Clone(m_terrainData, m_chunkPool, prefabToClone, a_position, a_rotation, a_offset));
	}

	public void DeleteClone(int a_index)
	{
		Object.Destroy(clones[a_index].gameObject);
		clones.RemoveAt(a_index);
	}

	/// <summary>
	/// The copy goes in right after the original, on the same spot.
	/// </summary>
	public void DuplicateClone(int a_index)
	{
		Transform t_source = clones[a_index].gameObject.transform;
		Clone t_clone = new Clone(m_terrainData, m_chunkPool, prefabToClone, t_source.localPosition, t_source.localRotation, clones[a_index].offset);
		t_clone.gameObject.transform.localScale = t_source.localScale;
		clones.Insert(a_index + 1, t_clone);
	}

	/// <summary>
	/// Deletes the clones whose local x lies between a_min and a_max.
	/// </summary>
	public void DeleteClonesBetween(float a_min, float a_max)
	{
		for (int i = clones.Count - 1; i >= 0; i--)
		{
			if (clones[i].IsBetween(a_min, a_max))
			{
				DeleteClone(i);
			}
		}
	}

	public void DeleteAllClones()
	{
		for (int i = clones.Count - 1; i >= 0; i--)
		{
			DeleteClone(i);
		}
	}
}
