// Stand-in for the Unity engine's Mesh (the engine is not here): holds the vertices, normals and UVs set on it; as in
// Unity, the arrays are copied in and out. Nothing draws it, and no bounds are kept (nothing here reads them).
namespace UnityEngine
{
	/// <summary>
	/// Geometry.
	/// </summary>
	public sealed class Mesh : Object
	{
		private Vector3[] m_vertices = new Vector3[0];
		private Vector3[] m_normals = new Vector3[0];
		private Vector2[] m_uv = new Vector2[0];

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

		public void RecalculateBounds()
		{
		}
	}
}
