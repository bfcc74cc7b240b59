// Stand-in for the Unity engine's Time (the engine is not here): the clock of the host's frame loop, which moves it on
// by each frame's delta (there is no wall clock, so real time is the same as game time).
namespace UnityEngine
{
	public static class Time
	{
		internal static double s_time;
		internal static float s_deltaTime;

		/// <summary>
		/// Seconds since the start, as of the current frame.
		/// </summary>
		public static float time { get { return (float)s_time; } }

		public static float deltaTime { get { return s_deltaTime; } }

		public static float realtimeSinceStartup { get { return (float)s_time; } }
	}
}
