using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The road mesh of one spline curve, in the map's local space: sub-mesh 0 is the front surface,
/// hanging down from the road line, and sub-mesh 1 the top surface, going back from it.
/// </summary>
public class Chunk
{
	public List<Vector3> points = new List<Vector3>();
	public GameObject chunkObject;
	public MeshFilter meshFilter;
	public MeshRenderer meshRenderer;

	private TerrainData m_terrainData;

	public Chunk(TerrainData a_terrainData, Transform a_parent)
	{
		m_terrainData = a_terrainData;
		chunkObject = new GameObject("Chunk");
		chunkObject.transform.SetParent(a_parent, false);
		meshFilter = chunkObject.AddComponent<MeshFilter>();
		meshRenderer = chunkObject.AddComponent<MeshRenderer>();
		meshRenderer.sharedMaterials = new Material[] { a_terrainData.front.material, a_terrainData.top.material };
		meshFilter.mesh = new Mesh();
		meshFilter.mesh.subMeshCount = 2;
	}

	/// <summary>
	/// Rebuilds the mesh from the curve's sampled points: a pair of vertices per point on each
	/// surface, the road line second on the front and first on the top, and U along x.
	/// </summary>
	public void Update(List<Vector3> a_points, int a_index, int a_curveCount)
	{
		points = a_points;
		chunkObject.name = "Chunk " + a_index;
		int t_count = a_points.Count;
		Vector3[] t_vertices = new Vector3[t_count * 4];
		Vector2[] t_uv = new Vector2[t_count * 4];
		int[] t_front = new int[(t_count - 1) * 6];
		int[] t_top = new int[(t_count - 1) * 6];
		for (int i = 0; i < t_count; i++)
		{
			t_vertices[i * 2] = a_points[i] + Vector3.down * m_terrainData.front.width;
			t_vertices[i * 2 + 1] = a_points[i];
			t_vertices[(t_count + i) * 2] = a_points[i];
			t_vertices[(t_count + i) * 2 + 1] = a_points[i] + Vector3.forward * m_terrainData.top.width;
			t_uv[i * 2] = t_uv[(t_count + i) * 2] = new Vector2(a_points[i].x, 0);
			t_uv[i * 2 + 1] = t_uv[(t_count + i) * 2 + 1] = new Vector2(a_points[i].x, 1);
		}
		for (int i = 0; i < t_count - 1; i++)
		{
			SetQuad(t_front, i, i * 2);
			SetQuad(t_top, i, (t_count + i) * 2);
		}
		Mesh t_mesh = meshFilter.mesh;
		t_mesh.Clear();
		t_mesh.vertices = t_vertices;
		t_mesh.uv = t_uv;
		t_mesh.SetTriangles(t_front, 0);
		t_mesh.SetTriangles(t_top, 1);
		t_mesh.RecalculateBounds();
	}

	/// <summary>
	/// Two clockwise triangles between the vertex pair at a_first and the next pair.
	/// </summary>
	private static void SetQuad(int[] a_triangles, int a_quad, int a_first)
	{
		int t_start = a_quad * 6;
		a_triangles[t_start] = a_first;
		a_triangles[t_start + 1] = a_first + 1;
		a_triangles[t_start + 2] = a_first + 2;
		a_triangles[t_start + 3] = a_first + 2;
		a_triangles[t_start + 4] = a_first + 1;
		a_triangles[t_start + 5] = a_first + 3;
	}
}
