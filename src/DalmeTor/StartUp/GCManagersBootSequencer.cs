using System.Collections;
using IxvoVia.DeepLinking;
using PriraRen.Skeleton;
using UnityEngine;

namespace DalmeTor.StartUp
{
	/// <summary>
	/// Runs the boot steps one after another: each step is started (Init) once the one before it
	/// reports IsBootFinished. AllCompleted is set when the last step has finished.
	/// </summary>
	public class GCManagersBootSequencer : MonoBehaviour
	{
		[SerializeField] private InitialiseLocalNotifications m_initialiseLocalNotifications;

		public bool AllCompleted { get; private set; }

		public void StartBootSequence()
		{
			StartCoroutine(RunBootSteps(new AbstractBootInstance[] { m_initialiseLocalNotifications }));
		}

		private IEnumerator RunBootSteps(AbstractBootInstance[] a_bootSteps)
		{
			foreach (AbstractBootInstance t_step in a_bootSteps)
			{
				t_step.Init();
				// A step that finishes inside Init costs no frame.
				while (!t_step.IsBootFinished)
				{
					yield return null;
				}
			}
			AllCompleted = true;
		}
	}
}
