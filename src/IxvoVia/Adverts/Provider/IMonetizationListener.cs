using UnityEngine.Monetization;

namespace IxvoVia.Adverts.Provider
{
	/// <summary>
	/// Receives the placement events of Unity Ads.
	/// </summary>
	public interface IMonetizationListener
	{
		void OnPlacementContentReady(object sender, PlacementContentReadyEventArgs a_args);
		void OnPlacementContentStateChange(object sender, PlacementContentStateChangeEventArgs a_changeArgs);
	}
}
