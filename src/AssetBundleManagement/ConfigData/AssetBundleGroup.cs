using UnityEngine;

namespace AssetBundleManagement.ConfigData
{
	/// <summary>
	/// A named group of asset bundles, loaded and unloaded together.
	/// </summary>
	public class AssetBundleGroup : ScriptableObject
	{
		public string Name;
	}
}
