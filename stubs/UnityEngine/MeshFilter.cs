// Stand-in for the Unity engine's MeshFilter (the engine is not here): holds the mesh set on it.
namespace UnityEngine
{
	/// <summary>
	/// The mesh of a GameObject.
	/// </summary>
	public sealed class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}
}
