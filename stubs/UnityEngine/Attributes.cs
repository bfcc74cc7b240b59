// Stand-in for the Unity engine's inspector attributes SerializeField, HeaderAttribute and CreateAssetMenuAttribute (the
// engine is not here): markers only; SerializeField also decides what JsonUtility and Host.Load treat as serialized.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A non-public field that Unity serializes.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	/// <summary>
	/// A heading above fields in the inspector.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string a_header)
		{
		}
	}

	/// <summary>
	/// An editor menu entry that creates the asset.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class CreateAssetMenuAttribute : Attribute
	{
		public string fileName { get; set; }
		public string menuName { get; set; }
	}
}
