// Stand-in for the Unity engine's Component (the engine is not here): something attached to a GameObject.
namespace UnityEngine
{
	/// <summary>
	/// Base of everything attached to a GameObject.
	/// </summary>
	public class Component : Object
	{
		internal GameObject m_gameObject;
		internal bool m_awoken;

		public GameObject gameObject { get { return m_gameObject; } }

		public Transform transform { get { return m_gameObject.m_transform; } }

		public T GetComponent<T>()
		{
			return m_gameObject.GetComponent<T>();
		}

		public bool CompareTag(string a_tag)
		{
			return m_gameObject.tag == a_tag;
		}
	}
}
