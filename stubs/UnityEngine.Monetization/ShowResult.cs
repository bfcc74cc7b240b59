// Stand-in for the engine's ads service (UnityEngine.Monetization, not here): how a shown ad ended.
namespace UnityEngine.Monetization
{
	public enum ShowResult
	{
		Finished,
		Skipped,
		Failed
	}
}
