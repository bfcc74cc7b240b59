// Stand-in for the engine's ads service (UnityEngine.Monetization, not here): placements are ready and a shown ad finishes, unless the host says otherwise.
using System;
using System.Collections.Generic;

namespace UnityEngine.Monetization
{
	/// <summary>
	/// The ads service. There is no ad server: every placement is Ready unless the host sets another
	/// state (SetPlacementState), and an ad shows at once and ends with NextShowResult.
	/// </summary>
	public static class Monetization
	{
		private static Dictionary<string, ShowAdPlacementContent> s_placements = new Dictionary<string, ShowAdPlacementContent>();

		public static event EventHandler<PlacementContentReadyEventArgs> onPlacementContentReady;

		public static event EventHandler<PlacementContentStateChangeEventArgs> onPlacementContentStateChange;

		/// <summary>
		/// The end of the next shown ad; it goes back to Finished after that show. Set by the host.
		/// </summary>
		public static ShowResult NextShowResult = ShowResult.Finished;

		public static bool isInitialized { get; private set; }

		/// <summary>
		/// Each boot of the game is a new app process: the service starts over, every placement Ready again.
		/// </summary>
		public static void Initialize(string a_gameId, bool a_testMode)
		{
			s_placements.Clear();
			NextShowResult = ShowResult.Finished;
			isInitialized = true;
			Debug.Log("Monetization: initialised for game " + a_gameId + (a_testMode ? " (test mode)" : ""));
		}

		public static bool IsReady(string a_placementId)
		{
			return isInitialized && GetPlacementContent(a_placementId).ready;
		}

		public static PlacementContent GetPlacementContent(string a_placementId)
		{
			ShowAdPlacementContent t_content;
			if (!s_placements.TryGetValue(a_placementId, out t_content))
			{
				t_content = new ShowAdPlacementContent(a_placementId, PlacementContentState.Ready);
				s_placements.Add(a_placementId, t_content);
			}
			return t_content;
		}

		/// <summary>
		/// The host's control: puts a placement in a_state, raising onPlacementContentStateChange and,
		/// when the new state is Ready, onPlacementContentReady.
		/// </summary>
		public static void SetPlacementState(string a_placementId, PlacementContentState a_state)
		{
			PlacementContent t_content = GetPlacementContent(a_placementId);
			PlacementContentState t_previous = t_content.state;
			t_content.state = a_state;
			if (onPlacementContentStateChange != null)
			{
				onPlacementContentStateChange(null, new PlacementContentStateChangeEventArgs(a_placementId, t_content, t_previous, a_state));
			}
			if (a_state == PlacementContentState.Ready && onPlacementContentReady != null)
			{
				onPlacementContentReady(null, new PlacementContentReadyEventArgs(a_placementId, t_content));
			}
		}
	}
}
