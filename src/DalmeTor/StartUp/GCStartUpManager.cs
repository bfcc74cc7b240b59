using System.Collections;
using AssetBundleManagement;
using UnityEngine;

namespace DalmeTor.StartUp
{
	/// <summary>
	/// The boot scene's start-up manager (one per game): registers the services that every Awake of the game scene
	/// gets from the ServiceLocator, then runs the boot steps; StartupFinished tells when start-up is over.
	/// </summary>
	public class GCStartUpManager : MonoBehaviour
	{
		[SerializeField] private MessageService m_messageService;
		[SerializeField] private GCManagersBootSequencer m_bootSequencer;

		public static GCStartUpManager Instance { get; private set; }

		public bool StartupFinished { get; private set; }

		private void Awake()
		{
			Instance = this;
			ServiceLocator.RegisterService(m_messageService);
			ServiceLocator.RegisterService(new GameConfigService());
			ServiceLocator.RegisterService(new GameBalanceService());
			ServiceLocator.RegisterService(new GamePlayerService());
			ServiceLocator.RegisterService(new AudioService());
			ServiceLocator.RegisterService(new AssetLoader());
			ServiceLocator.RegisterService(new AssetVendor());
			ServiceLocator.RegisterService(new AssetService());
			ServiceLocator.RegisterService(new DependencyContainer());
		}

		private IEnumerator Start()
		{
			m_bootSequencer.StartBootSequence();
			while (!m_bootSequencer.AllCompleted)
			{
				yield return null;
			}
			StartupFinished = true;
		}
	}
}
