// Stand-in for the engine's ads service (UnityEngine.Monetization, not here): the data of the "placement content state changed" event.
using System;

namespace UnityEngine.Monetization
{
	public class PlacementContentStateChangeEventArgs : EventArgs
	{
		public PlacementContentStateChangeEventArgs(string a_placementId, PlacementContent a_placementContent, PlacementContentState a_previousState, PlacementContentState a_newState)
		{
			placementId = a_placementId;
			previousState = a_previousState;
			newState = a_newState;
		}

		public string placementId { get; private set; }

		public PlacementContentState previousState { get; private set; }

		public PlacementContentState newState { get; private set; }
	}
}
