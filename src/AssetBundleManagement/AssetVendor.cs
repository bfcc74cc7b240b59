using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssetBundleManagement
{
	/// <summary>
	/// Hands out the assets of the loaded groups by name. No art ships here: each asset is a blank
	/// placeholder of the asked type with that name, made on its first request and kept for later ones.
	/// </summary>
	public class AssetVendor
	{
		private Dictionary<string, object> m_assets = new Dictionary<string, object>();

		public T Get<T>(string a_assetName)
		{
			string t_key = typeof(T).FullName + "/" + a_assetName;
			object t_asset;
			if (!m_assets.TryGetValue(t_key, out t_asset))
			{
				t_asset = CreatePlaceholder(typeof(T), a_assetName);
				m_assets.Add(t_key, t_asset);
			}
			return (T)t_asset;
		}

		private static UnityEngine.Object CreatePlaceholder(Type a_type, string a_name)
		{
			if (a_type == typeof(GameObject))
			{
				return new GameObject(a_name);
			}
			UnityEngine.Object t_asset;
			if (typeof(ScriptableObject).IsAssignableFrom(a_type))
			{
				t_asset = ScriptableObject.CreateInstance(a_type);
			}
			else
			{
				t_asset = (UnityEngine.Object)Activator.CreateInstance(a_type, true);
			}
			t_asset.name = a_name;
			return t_asset;
		}
	}
}
