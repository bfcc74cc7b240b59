using UnityEngine;

/// <summary>
/// Shows only the road chunks that the camera sees.
/// </summary>
public class TerrainRenderer
{
	public TerrainRenderer(ChunkPool a_chunkPool, Camera a_camera, float a_offset)
	{
	}

	public void Start()
	{
	}

	public void Update()
	{
	}
}
