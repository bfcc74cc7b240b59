// Stand-in for the Unity engine's GameObject (the engine is not here): a named object with an active flag, a layer, a
// tag, a Transform and a list of components. A scene object here is blank and does not know whether it is a UI element,
// so its Transform is always a RectTransform, and GetComponent of an engine type that the object lacks adds a blank one
// (the real scene's object would have had it); a game type that is missing gives null.
using System;
using System.Collections.Generic;
using StandInHost;

namespace UnityEngine
{
	/// <summary>
	/// An object of the scene.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string a_name)
		{
			name = a_name;
			m_transform = new RectTransform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
		}

		public GameObject gameObject { get { return this; } }

		public Transform transform { get { return m_transform; } }

		public int layer { get; set; }

		public string tag { get; set; } = "Untagged";

		public bool activeSelf { get { return m_activeSelf; } }

		public bool activeInHierarchy
		{
			get { return m_activeSelf && (m_transform.m_parent is null || m_transform.m_parent.m_gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Components that become active get OnEnable (Awake first if they never had it); those that become inactive get
		/// OnDisable and lose their coroutines.
		/// </summary>
		public void SetActive(bool a_value)
		{
			bool t_wasActive = activeInHierarchy;
			m_activeSelf = a_value;
			if (activeInHierarchy != t_wasActive)
			{
				Host.OnActiveChanged(this);
			}
		}

		public T GetComponent<T>()
		{
			foreach (Component t_component in m_components)
			{
				if (t_component is T t_found)
				{
					return t_found;
				}
			}
			Type t_type = typeof(T);
			if (typeof(Component).IsAssignableFrom(t_type) && t_type.Assembly == typeof(Object).Assembly && !t_type.IsAbstract)
			{
				return (T)(object)AddComponent(t_type);
			}
			return default(T);
		}

		/// <summary>
		/// Depth first over this object and its children, active ones only.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy)
			{
				return default(T);
			}
			foreach (Component t_component in m_components)
			{
				if (t_component is T t_found)
				{
					return t_found;
				}
			}
			foreach (Transform t_child in m_transform.m_children)
			{
				T t_found = t_child.m_gameObject.GetComponentInChildren<T>();
				if (t_found != null)
				{
					return t_found;
				}
			}
			return default(T);
		}

		/// <summary>
		/// The new component gets Awake and OnEnable now (if the object is active), Start before its first Update.
		/// </summary>
		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type a_type)
		{
			if (typeof(Transform).IsAssignableFrom(a_type))
			{
				return m_transform;
			}
			Component t_component = (Component)Activator.CreateInstance(a_type, true);
			t_component.m_gameObject = this;
			m_components.Add(t_component);
			Host.OnCreated(t_component);
			return t_component;
		}

		internal GameObject Clone(string a_name, Transform a_parent, List<Component> a_created, Dictionary<Object, Object> a_copies)
		{
			GameObject t_copy = (GameObject)Copy();
			a_copies[this] = t_copy;
			t_copy.m_name = a_name;
			t_copy.m_components = new List<Component>();
			foreach (Component t_component in m_components)
			{
				Component t_new = (Component)t_component.Copy();
				a_copies[t_component] = t_new;
				t_new.m_gameObject = t_copy;
				t_new.m_awoken = false;
				if (t_new is Behaviour t_behaviour)
				{
					t_behaviour.m_enableSent = false;
					t_behaviour.m_started = false;
				}
				if (t_new is Transform t_transform)
				{
					t_transform.m_parent = null;
					t_transform.m_children = new List<Transform>();
					t_copy.m_transform = t_transform;
				}
				else
				{
					a_created.Add(t_new);
				}
				t_copy.m_components.Add(t_new);
			}
			t_copy.m_transform.SetParentInternal(a_parent);
			foreach (Transform t_child in m_transform.m_children)
			{
				t_child.m_gameObject.Clone(t_child.m_gameObject.m_name, t_copy.m_transform, a_created, a_copies);
			}
			return t_copy;
		}
	}
}
