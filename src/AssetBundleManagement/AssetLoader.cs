using System;
using System.Collections.Generic;

namespace AssetBundleManagement
{
	/// <summary>
	/// Loads and unloads groups of asset bundles by name. No bundle files ship here (AssetVendor
	/// makes each asset on request), so loading a group only records it as loaded.
	/// </summary>
	public class AssetLoader
	{
		private Dictionary<string, object> m_loadedAssetBundles = new Dictionary<string, object>();

		/// <summary>
		/// Records a_groupName as loaded and calls a_onComplete(true) at once; there is no progress
		/// and no error to report.
		/// </summary>
		public void LoadGroup(string a_groupName, Action<bool> a_onComplete, Action<float> a_onProgress, Action<string> a_onError, AssetLoadType a_loadType)
		{
			m_loadedAssetBundles[a_groupName] = a_loadType;
			a_onComplete(true);
		}

		public void UnloadGroup(string a_groupName)
		{
			m_loadedAssetBundles.Remove(a_groupName);
		}

		/// <summary>
		/// The loaded groups by name.
		/// </summary>
		public Dictionary<string, object> GetCurrentLoadedAssetBundles()
		{
			return m_loadedAssetBundles;
		}
	}
}
