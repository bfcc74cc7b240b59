// Stand-in for the Unity engine's LayerMask (the engine is not here): layer names and bit masks. Unity's built-in layers
// have their usual numbers; the project's own layers (8 and up) live in project settings that are not here, so each new
// name is given the next free number on first use.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A set of layers as a bit mask.
	/// </summary>
	public struct LayerMask
	{
		private static readonly List<string> s_names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		private int m_mask;

		/// <summary>
		/// -1 for an empty name or when all 32 layers are taken.
		/// </summary>
		public static int NameToLayer(string a_layerName)
		{
			if (string.IsNullOrEmpty(a_layerName))
			{
				return -1;
			}
			int t_layer = s_names.IndexOf(a_layerName);
			if (t_layer < 0 && s_names.Count < 32)
			{
				s_names.Add(a_layerName);
				t_layer = s_names.Count - 1;
			}
			return t_layer;
		}

		public static int GetMask(params string[] a_layerNames)
		{
			int t_mask = 0;
			foreach (string t_name in a_layerNames)
			{
				int t_layer = NameToLayer(t_name);
				if (t_layer >= 0)
				{
					t_mask |= 1 << t_layer;
				}
			}
			return t_mask;
		}

		public static implicit operator int(LayerMask a_mask)
		{
			return a_mask.m_mask;
		}

		public static implicit operator LayerMask(int a_value)
		{
			LayerMask t_mask = new LayerMask();
			t_mask.m_mask = a_value;
			return t_mask;
		}
	}
}
