// Stand-in for the Unity engine's Renderer, MeshRenderer, LineRenderer and SpriteRenderer (the engine is not here): they
// hold what is set on them; nothing is drawn.
namespace UnityEngine
{
	/// <summary>
	/// Draws a GameObject with a material per sub-mesh. material and sharedMaterial set the same slot, the first one.
	/// </summary>
	public class Renderer : Component
	{
		private Material[] m_materials = new Material[1];

		public Material material
		{
			get { return m_materials.Length > 0 ? m_materials[0] : null; }
			set { SetFirst(value); }
		}

		public Material sharedMaterial
		{
			get { return material; }
			set { SetFirst(value); }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])m_materials.Clone(); }
			set { m_materials = (Material[])value.Clone(); }
		}

		private void SetFirst(Material a_material)
		{
			if (m_materials.Length == 0)
			{
				m_materials = new Material[1];
			}
			m_materials[0] = a_material;
		}
	}

	/// <summary>
	/// Draws the MeshFilter's mesh.
	/// </summary>
	public class MeshRenderer : Renderer
	{
	}

	/// <summary>
	/// A line through points; the point list grows to take any index set.
	/// </summary>
	public sealed class LineRenderer : Renderer
	{
		private Vector3[] m_positions = new Vector3[2];

		public float startWidth { get; set; }
		public float endWidth { get; set; }

		public void SetPosition(int a_index, Vector3 a_position)
		{
			if (a_index >= m_positions.Length)
			{
				System.Array.Resize(ref m_positions, a_index + 1);
			}
			m_positions[a_index] = a_position;
		}

		public Vector3 GetPosition(int a_index)
		{
			return m_positions[a_index];
		}
	}

	/// <summary>
	/// Draws a sprite.
	/// </summary>
	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
	}
}
