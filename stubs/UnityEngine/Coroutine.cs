// Stand-in for the Unity engine's Coroutine, WaitForSeconds and WaitForEndOfFrame (the engine is not here): a started
// routine and what it waits for; the host's frame loop steps them.
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// A routine started by StartCoroutine; yielding it waits until it ends.
	/// </summary>
	public sealed class Coroutine
	{
		internal readonly MonoBehaviour m_owner;
		internal readonly IEnumerator m_routine;
		internal bool m_done;
		internal int m_frame;
		internal double m_resumeTime;
		internal bool m_endOfFrame;
		internal Coroutine m_waitFor;

		internal Coroutine(MonoBehaviour a_owner, IEnumerator a_routine)
		{
			m_owner = a_owner;
			m_routine = a_routine;
		}
	}

	/// <summary>
	/// Resumes the routine once Time.time has moved on by the given seconds.
	/// </summary>
	public sealed class WaitForSeconds
	{
		internal readonly float m_seconds;

		public WaitForSeconds(float a_seconds)
		{
			m_seconds = a_seconds;
		}
	}

	/// <summary>
	/// Resumes the routine at the end of the frame, after every Update and LateUpdate.
	/// </summary>
	public sealed class WaitForEndOfFrame
	{
	}
}
