// Stand-in for the Unity engine's Mesh (the engine is not here): holds the vertices, normals, UVs and sub-mesh triangles
// set on it or read from a mesh asset's data; as in Unity, the arrays are copied in and out. Nothing draws it, and no
// bounds are kept (nothing reads them).
namespace UnityEngine
{
	/// <summary>
	/// Geometry.
	/// </summary>
	public sealed class Mesh : Object
	{
		[SerializeField] private Vector3[] m_vertices = new Vector3[0];
		[SerializeField] private Vector3[] m_normals = new Vector3[0];
		[SerializeField] private Vector2[] m_uv = new Vector2[0];
		[SerializeField] private int[][] m_triangles = { new int[0] };

		public Vector3[] vertices
		{
			get { return (Vector3[])m_vertices.Clone(); }
			set { m_vertices = (Vector3[])value.Clone(); }
		}

		public Vector3[] normals
		{
			get { return (Vector3[])m_normals.Clone(); }
			set { m_normals = (Vector3[])value.Clone(); }
		}

		public Vector2[] uv
		{
			get { return (Vector2[])m_uv.Clone(); }
			set { m_uv = (Vector2[])value.Clone(); }
		}

		public int subMeshCount
		{
			get { return m_triangles.Length; }
			set
			{
				int t_count = m_triangles.Length;
				System.Array.Resize(ref m_triangles, value);
				for (int i = t_count; i < value; i++)
				{
					m_triangles[i] = new int[0];
				}
			}
		}

		public void SetTriangles(int[] a_triangles, int a_subMesh)
		{
			m_triangles[a_subMesh] = (int[])a_triangles.Clone();
		}

		public int[] GetTriangles(int a_subMesh)
		{
			return (int[])m_triangles[a_subMesh].Clone();
		}

		/// <summary>
		/// Empties the vertex data and every sub-mesh's triangles.
		/// </summary>
		public void Clear()
		{
			m_vertices = new Vector3[0];
			m_normals = new Vector3[0];
			m_uv = new Vector2[0];
			for (int i = 0; i < m_triangles.Length; i++)
			{
				m_triangles[i] = new int[0];
			}
		}

		public void RecalculateBounds()
		{
		}
	}
}
