// Stand-in for the Unity engine's Transform (the engine is not here): local position, rotation and scale under a parent,
// with the world values worked out through the parents.
using System.Collections.Generic;
using StandInHost;

namespace UnityEngine
{
	/// <summary>
	/// Place of a GameObject in the hierarchy and in space.
	/// </summary>
	public class Transform : Component
	{
		internal Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();
		internal Vector3 m_localPosition;
		internal Quaternion m_localRotation = Quaternion.identity;
		internal Vector3 m_localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			get { return m_parent is null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent is null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Vector3 localPosition
		{
			get { return m_localPosition; }
			set { m_localPosition = value; }
		}

		public Vector3 localScale
		{
			get { return m_localScale; }
			set { m_localScale = value; }
		}

		public Vector3 lossyScale
		{
			get { return m_parent is null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
		}

		public Quaternion rotation
		{
			get { return m_parent is null ? m_localRotation : m_parent.rotation * m_localRotation; }
		}

		public Quaternion localRotation
		{
			get { return m_localRotation; }
			set { m_localRotation = value; }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }

		public Transform parent { get { return m_parent; } }

		public int childCount { get { return m_children.Count; } }

		public Transform GetChild(int a_index)
		{
			return m_children[a_index];
		}

		/// <summary>
		/// Keeps the world position, rotation and scale, as Unity's SetParent does by default.
		/// </summary>
		private void SetParent(Transform a_parent)
		{
			Vector3 t_position = position;
			Quaternion t_rotation = rotation;
			Vector3 t_scale = lossyScale;
			bool t_wasActive = m_gameObject.activeInHierarchy;
			SetParentInternal(a_parent);
			position = t_position;
			m_localRotation = a_parent is null ? t_rotation : Quaternion.Inverse(a_parent.rotation) * t_rotation;
			Vector3 t_parentScale = a_parent is null ? new Vector3(1, 1, 1) : a_parent.lossyScale;
			m_localScale = new Vector3(t_scale.x / t_parentScale.x, t_scale.y / t_parentScale.y, t_scale.z / t_parentScale.z);
			if (m_gameObject.activeInHierarchy != t_wasActive)
			{
				Host.OnActiveChanged(m_gameObject);
			}
		}

		/// <summary>
		/// With a_worldPositionStays false, the local position, rotation and scale are kept instead.
		/// </summary>
		public void SetParent(Transform a_parent, bool a_worldPositionStays)
		{
			if (a_worldPositionStays)
			{
				SetParent(a_parent);
				return;
			}
			bool t_wasActive = m_gameObject.activeInHierarchy;
			SetParentInternal(a_parent);
			if (m_gameObject.activeInHierarchy != t_wasActive)
			{
				Host.OnActiveChanged(m_gameObject);
			}
		}

		public Vector3 TransformPoint(Vector3 a_position)
		{
			Vector3 t_point = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, a_position);
			return m_parent is null ? t_point : m_parent.TransformPoint(t_point);
		}

		public Vector3 InverseTransformPoint(Vector3 a_position)
		{
			Vector3 t_point = m_parent is null ? a_position : m_parent.InverseTransformPoint(a_position);
			t_point = Quaternion.Inverse(m_localRotation) * (t_point - m_localPosition);
			return new Vector3(t_point.x / m_localScale.x, t_point.y / m_localScale.y, t_point.z / m_localScale.z);
		}

		internal void SetParentInternal(Transform a_parent)
		{
			m_parent?.m_children.Remove(this);
			m_parent = a_parent;
			a_parent?.m_children.Add(this);
		}
	}
}
