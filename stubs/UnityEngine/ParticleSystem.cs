// Stand-in for the Unity engine's ParticleSystem (the engine is not here): no particles; it records whether it plays.
namespace UnityEngine
{
	/// <summary>
	/// A particle effect.
	/// </summary>
	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}
}
