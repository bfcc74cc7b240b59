using System.Collections;
using System.Collections.Generic;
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
		[SerializeField] private List<AbstractBootInstance> m_bootSteps = new List<AbstractBootInstance>();

		public bool AllCompleted { get; private set; }

		public void StartBootSequence()
		{
			StartCoroutine(RunBootSteps());
		}

		private IEnumerator RunBootSteps()
		{
			foreach (AbstractBootInstance t_step in m_bootSteps)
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
