using UnityEngine;

/// <summary>
/// The renderers of a start or finish marker whose materials follow the environment.
/// </summary>
public class StartEndMaterialUpdater : MonoBehaviour
{
	[SerializeField]
	private MeshRenderer m_topMeshRenderer;
	[SerializeField]
	private MeshRenderer m_frontMeshRenderer;
	[SerializeField]
	private MeshRenderer m_topStartEndMeshRenderer;

	public MeshRenderer TopMeshRenderer
	{
		get
		{
			return m_topMeshRenderer;
		}
	}

	public MeshRenderer FrontMeshRenderer
	{
		get
		{
			return m_frontMeshRenderer;
		}
	}

	/// <summary>
	/// Gets the start material on the start marker and the finish material on the end marker.
	/// </summary>
	public MeshRenderer TopStartEndMeshRenderer
	{
		get
		{
			return m_topStartEndMeshRenderer;
		}
	}
}
