using UnityEngine;

namespace PriraRen.Skeleton.Argo
{
	/// <summary>
	/// Cloud sync of the player's data. There is no sync server here, so a sync sends nothing.
	/// </summary>
	public class ArgoManager
	{
		private static ArgoManager s_instance = new ArgoManager();

		public static ArgoManager Instance { get { return s_instance; } }

		/// <summary>
		/// Set once the game is ready, allowing the cloud data to be checked against the local save.
		/// </summary>
		public bool m_canRunValidation;

		public static void TrySyncDataWithArgo()
		{
			Debug.Log("ArgoManager: no sync server, nothing synced");
		}
	}
}
