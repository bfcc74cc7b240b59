using UnityEngine;

/// <summary>
/// Shows only the road chunks that reach within a_offset of the camera's x; the others are
/// deactivated.
/// </summary>
public class TerrainRenderer
{
	private ChunkPool m_chunkPool;
	private Camera m_camera;
	private float m_offset;

	public TerrainRenderer(ChunkPool a_chunkPool, Camera a_camera, float a_offset)
	{
		m_chunkPool = a_chunkPool;
		m_camera = a_camera;
		m_offset = a_offset;
	}

	public void Start()
	{
		Update();
	}

	public void Update()
	{
		float t_cameraX = m_camera.transform.position.x;
		foreach (Chunk t_chunk in m_chunkPool.chunks)
		{
			float t_startX = t_chunk.chunkObject.transform.TransformPoint(t_chunk.points[0]).x;
			float t_endX = t_chunk.chunkObject.transform.TransformPoint(t_chunk.points[t_chunk.points.Count - 1]).x;
			t_chunk.chunkObject.SetActive(t_endX >= t_cameraX - m_offset && t_startX <= t_cameraX + m_offset);
		}
	}
}
