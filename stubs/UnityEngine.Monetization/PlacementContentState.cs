// Stand-in for the engine's ads service (UnityEngine.Monetization, not here): the states of a placement's content.
namespace UnityEngine.Monetization
{
	public enum PlacementContentState
	{
		Ready,
		NotAvailable,
		Disabled,
		Waiting,
		NoFill
	}
}
