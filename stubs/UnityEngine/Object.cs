// Stand-in for the Unity engine's Object (the engine is not here): the base of every scene object and asset. It has a
// name, the host keeps it in its list of live objects, and, as in Unity, a destroyed object compares equal to null.
using System.Collections.Generic;
using StandInHost;

namespace UnityEngine
{
	/// <summary>
	/// Base of scene objects and assets.
	/// </summary>
	public class Object
	{
		internal string m_name = "";
		internal bool m_destroyed;

		public Object()
		{
			Host.Register(this);
		}

		/// <summary>
		/// A component shares the name of its GameObject.
		/// </summary>
		public string name
		{
			get
			{
				return this is Component t_component && t_component.m_gameObject is not null ? t_component.m_gameObject.m_name : m_name;
			}
			set
			{
				if (this is Component t_component && t_component.m_gameObject is not null)
				{
					t_component.m_gameObject.m_name = value;
				}
				else
				{
					m_name = value;
				}
			}
		}

		public static T Instantiate<T>(T a_original) where T : Object
		{
			return Instantiate(a_original, null);
		}

		/// <summary>
		/// A GameObject (or a component's GameObject) is copied with its components and children, field by field
		/// (references are not remapped to the copy); the new components get Awake and OnEnable now, Start before their
		/// first Update. Any other object is copied field by field.
		/// </summary>
		public static T Instantiate<T>(T a_original, Transform a_parent) where T : Object
		{
			GameObject t_source = a_original as GameObject ?? (a_original as Component)?.m_gameObject;
			if (t_source is null)
			{
				T t_copy = (T)a_original.Copy();
				t_copy.name = a_original.name + "(Clone)";
				return t_copy;
			}
			List<Component> t_created = new List<Component>();
			GameObject t_clone = t_source.Clone(t_source.name + "(Clone)", a_parent, t_created);
			foreach (Component t_component in t_created)
			{
				Host.OnCreated(t_component);
			}
			if (a_original is GameObject)
			{
				return (T)(Object)t_clone;
			}
			return (T)(Object)t_clone.m_components[t_source.m_components.IndexOf((Component)(Object)a_original)];
		}

		/// <summary>
		/// Destroyed at the end of the current frame (OnDisable, OnDestroy), as in Unity.
		/// </summary>
		public static void Destroy(Object a_object)
		{
			Host.DestroyLater(a_object);
		}

		public static void DestroyImmediate(Object a_object)
		{
			Host.DestroyNow(a_object);
		}

		public static bool operator ==(Object a_left, Object a_right)
		{
			bool t_leftNull = a_left is null || a_left.m_destroyed;
			bool t_rightNull = a_right is null || a_right.m_destroyed;
			if (t_leftNull || t_rightNull)
			{
				return t_leftNull && t_rightNull;
			}
			return ReferenceEquals(a_left, a_right);
		}

		public static bool operator !=(Object a_left, Object a_right)
		{
			return !(a_left == a_right);
		}

		public static implicit operator bool(Object a_object)
		{
			return a_object != null;
		}

		public override bool Equals(object a_other)
		{
			return ReferenceEquals(this, a_other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		internal Object Copy()
		{
			Object t_copy = (Object)MemberwiseClone();
			t_copy.m_destroyed = false;
			Host.Register(t_copy);
			return t_copy;
		}
	}
}
