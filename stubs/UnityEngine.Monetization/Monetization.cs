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
		private static readonly Dictionary<string, ShowAdPlacementContent> s_placements = new Dictionary<string, ShowAdPlacementContent>();

		private static bool s_initialized;

		public static event EventHandler<PlacementContentReadyEventArgs> onPlacementContentReady;

		public static event EventHandler<PlacementContentStateChangeEventArgs> onPlacementContentStateChange;

		/// <summary>
		/// The end of the next shown ad; it goes back to Finished after that show. Set by the host.
		/// </summary>
		public static ShowResult NextShowResult = ShowResult.Finished;

		/// <summary>
		/// A new app process (Host.Reset): the service starts over, uninitialised, with no listeners, every placement
		/// Ready again.
		/// </summary>
		internal static void Reset()
		{
			s_placements.Clear();
			NextShowResult = ShowResult.Finished;
			s_initialized = false;
			onPlacementContentReady = null;
			onPlacementContentStateChange = null;
		}

		public static void Initialize(string a_gameId, bool a_testMode)
		{
			s_initialized = true;
			Debug.Log("Monetization: initialised for game " + a_gameId + (a_testMode ? " (test mode)" : ""));
		}

		public static bool IsReady(string a_placementId)
		{
			return s_initialized && GetPlacementContent(a_placementId).ready;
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
