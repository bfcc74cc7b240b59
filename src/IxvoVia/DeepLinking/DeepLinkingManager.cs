using UnityEngine;

namespace IxvoVia.DeepLinking
{
	/// <summary>
	/// Handles the deep links (notification actions) the game is opened with.
	/// </summary>
	public static class DeepLinkingManager
	{
		private static string s_deepLink;

		/// <summary>
		/// Keeps the action the app was opened with (null for a plain start) until the game is ready.
		/// </summary>
		public static void SetDeepLink(string a_action)
		{
			s_deepLink = a_action;
		}

		/// <summary>
		/// Called once the game can act on a deep link: "rdir=OPEN_SHOP_LOOTBOX" opens the shop on its loot boxes.
		/// </summary>
		public static void GameReady()
		{
			Debug.Log("[DeepLinkingManager] Game ready for deep links.");
			if (s_deepLink == "rdir=" + GameConstants.OPEN_SHOP_LOOTBOX)
			{
				ServiceLocator.GetService<MessageService>().Send(AppMessages.ON_SHOP_PRESSED, ShopState.LOOT_BOXES, Origin.NONE);
			}
		}
	}
}
