// Stand-in for the Unity engine's ParticleSystem (the engine is not here): a blank component; there are no particles.
namespace UnityEngine
{
	/// <summary>
	/// A particle effect.
	/// </summary>
	public sealed class ParticleSystem : Component
	{
	}
}
