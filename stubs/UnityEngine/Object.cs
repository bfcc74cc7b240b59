// Stand-in for the Unity engine's Object (the engine is not here): the base of every scene object and asset. It has a
// name, the host keeps it in its list of live objects, and, as in Unity, a destroyed object compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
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
		/// A GameObject (or a component's GameObject) is copied with its components and children, field by field; as in
		/// Unity, the copies' serialized references to objects of the copied hierarchy point at their copies, and their
		/// serialized lists and arrays are their own. The new components get Awake and OnEnable now, Start before their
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
			Dictionary<Object, Object> t_copies = new Dictionary<Object, Object>();
			GameObject t_clone = t_source.Clone(t_source.name + "(Clone)", a_parent, t_created, t_copies);
			foreach (Component t_component in t_created)
			{
				Remap(t_component, t_copies);
			}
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

		public override bool Equals(object a_other)
		{
			return ReferenceEquals(this, a_other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		private static void Remap(Component a_copy, Dictionary<Object, Object> a_copies)
		{
			for (Type t_type = a_copy.GetType(); t_type != typeof(Object); t_type = t_type.BaseType)
			{
				foreach (FieldInfo t_field in t_type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object t_value = t_field.GetValue(a_copy);
					if (!JsonUtility.IsSerialized(t_field) || t_value is null)
					{
						continue;
					}
					if (t_value is Object t_object && a_copies.TryGetValue(t_object, out Object t_mapped))
					{
						t_field.SetValue(a_copy, t_mapped);
					}
					else if (t_value is IList t_list && JsonUtility.ElementType(t_field.FieldType) != null)
					{
						IList t_own = t_value is Array t_array ? (IList)t_array.Clone() : (IList)Activator.CreateInstance(t_field.FieldType, t_list);
						for (int t_index = 0; t_index < t_own.Count; t_index++)
						{
							if (t_own[t_index] is Object t_item && a_copies.TryGetValue(t_item, out Object t_itemCopy))
							{
								t_own[t_index] = t_itemCopy;
							}
						}
						t_field.SetValue(a_copy, t_own);
					}
				}
			}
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
