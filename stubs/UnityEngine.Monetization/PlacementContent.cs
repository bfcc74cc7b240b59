// Stand-in for the engine's ads service (UnityEngine.Monetization, not here): the content of one ad placement.
namespace UnityEngine.Monetization
{
	/// <summary>
	/// The content of one placement; its state is kept by Monetization.
	/// </summary>
	public class PlacementContent
	{
		public PlacementContent(string a_placementId, PlacementContentState a_state)
		{
			placementId = a_placementId;
			state = a_state;
		}

		public string placementId { get; private set; }

		public PlacementContentState state { get; internal set; }

		public bool ready { get { return state == PlacementContentState.Ready; } }
	}
}
