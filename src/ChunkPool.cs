using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The road's mesh chunks, one per spline curve and in the curves' order, under the map's object.
/// </summary>
public class ChunkPool
{
	public List<Chunk> chunks = new List<Chunk>();
	public Transform parent;

	private TerrainData m_terrainData;

	public ChunkPool(TerrainData a_terrainData, Transform a_parent)
	{
		m_terrainData = a_terrainData;
		parent = a_parent;
	}

	public void InsertChunk(List<Vector3> a_points, int a_index, int a_curveCount)
	{
		Chunk t_chunk = new Chunk(m_terrainData, parent);
		chunks.Insert(a_index, t_chunk);
		t_chunk.Update(a_points, a_index, a_curveCount);
	}

	public void DeleteChunk(int a_index)
	{
		Object.Destroy(chunks[a_index].chunkObject);
		chunks.RemoveAt(a_index);
	}

	public void DeleteAllChunks()
	{
		foreach (Chunk t_chunk in chunks)
		{
			Object.Destroy(t_chunk.chunkObject);
		}
		chunks.Clear();
	}

	/// <summary>
	/// Index of the first chunk that spans the local x a_x, or -1 off the road.
	/// </summary>
	public int GetChunkIndex(float a_x)
	{
		for (int i = 0; i < chunks.Count; i++)
		{
			if (a_x >= chunks[i].points[0].x && a_x <= chunks[i].points[chunks[i].points.Count - 1].x)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Last point of the last chunk.
	/// </summary>
	public Vector3 GetEndPoint()
	{
		List<Vector3> t_points = chunks[chunks.Count - 1].points;
		return t_points[t_points.Count - 1];
	}
}
