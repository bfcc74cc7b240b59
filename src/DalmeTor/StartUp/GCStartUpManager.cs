using UnityEngine;

namespace DalmeTor.StartUp
{
	/// <summary>
	/// The boot scene's start-up manager (one per game); StartupFinished tells when start-up is over.
	/// </summary>
	public class GCStartUpManager : MonoBehaviour
	{
		public static GCStartUpManager Instance { get; private set; }

		public bool StartupFinished { get; private set; }

		private void Awake()
		{
			Instance = this;
		}
	}
}
