// Stand-in for the engine's ads service (UnityEngine.Monetization, not here): the data of the "placement content ready" event.
using System;

namespace UnityEngine.Monetization
{
	public class PlacementContentReadyEventArgs : EventArgs
	{
		public PlacementContentReadyEventArgs(string a_placementId, PlacementContent a_placementContent)
		{
			placementId = a_placementId;
			placementContent = a_placementContent;
		}

		public string placementId { get; private set; }

		public PlacementContent placementContent { get; private set; }
	}
}
