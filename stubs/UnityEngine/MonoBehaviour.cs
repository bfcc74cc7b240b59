// Stand-in for the Unity engine's MonoBehaviour (the engine is not here): the base of game scripts; the host calls their
// Unity messages (Awake, OnEnable, Start, Update, ...) by reflection and steps their coroutines each frame.
using System.Collections;
using StandInHost;

namespace UnityEngine
{
	/// <summary>
	/// Base of game scripts.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Runs the routine up to its first yield now, then steps it each frame. Null, with an error logged, when the
		/// object is inactive, as in Unity.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator a_routine)
		{
			if (!m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Host.StartCoroutine(this, a_routine);
		}
	}
}
