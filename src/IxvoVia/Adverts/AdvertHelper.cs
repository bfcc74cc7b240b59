namespace IxvoVia.Adverts
{
	/// <summary>
	/// Timing shared by the advert requests.
	/// </summary>
	public static class AdvertHelper
	{
		/// <summary>
		/// Seconds to wait between two interstitial adverts.
		/// </summary>
		public static float InterstitialDelay { get { return 60f; } }

		/// <summary>
		/// Seconds a rewarded advert holds back the next interstitial advert.
		/// </summary>
		public static float RewardedAdvertInterstitialDelay { get { return 30f; } }

		/// <summary>
		/// Time (Time.realtimeSinceStartup) an advert was last shown.
		/// </summary>
		public static float LastShownAdvertTime { get; set; }
	}
}
