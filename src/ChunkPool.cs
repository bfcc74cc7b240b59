using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The road's mesh chunks, one per spline curve and in the curves' order.
/// </summary>
public class ChunkPool
{
	public List<Chunk> chunks = new List<Chunk>();

	public ChunkPool(TerrainData a_terrainData, Transform a_parent)
	{
	}

	public void InsertChunk(List<Vector3> a_points, int a_index, int a_curveCount)
	{
	}

	public void DeleteChunk(int a_index)
	{
	}

	public void DeleteAllChunks()
	{
	}

	/// <summary>
	/// Index of the chunk that spans the local x a_x.
	/// </summary>
	public int GetChunkIndex(float a_x)
	{
		return 0;
	}

	/// <summary>
	/// Last point of the last chunk.
	/// </summary>
	public Vector3 GetEndPoint()
	{
		return Vector3.zero;
	}
}
