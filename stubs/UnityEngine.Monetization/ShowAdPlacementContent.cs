// Stand-in for the engine's ads service (UnityEngine.Monetization, not here): a placement's content that shows a video ad; there is no video, the ad ends at once.
namespace UnityEngine.Monetization
{
	public delegate void ShowAdFinishCallback(ShowResult a_finishState);

	/// <summary>
	/// Content that shows an ad. A show ends at once with Monetization.NextShowResult (Finished unless
	/// the host set another), or Failed when the placement is not ready.
	/// </summary>
	public class ShowAdPlacementContent : PlacementContent
	{
		public ShowAdPlacementContent(string a_placementId, PlacementContentState a_state) : base(a_placementId, a_state)
		{
		}

		public void Show(ShowAdFinishCallback a_callback)
		{
			ShowResult t_result = ready ? Monetization.NextShowResult : ShowResult.Failed;
			Monetization.NextShowResult = ShowResult.Finished;
			Debug.Log("Monetization: ad of placement " + placementId + " shown: " + t_result);
			if (a_callback != null)
			{
				a_callback(t_result);
			}
		}
	}
}
