using UnityEngine;

namespace IxvoVia.DeepLinking
{
	/// <summary>
	/// Handles the deep links (notification actions) the game is opened with.
	/// </summary>
	public static class DeepLinkingManager
	{
		/// <summary>
		/// Called once the game can act on a deep link.
		/// </summary>
		public static void GameReady()
		{
			Debug.Log("[DeepLinkingManager] Game ready for deep links.");
		}
	}
}
