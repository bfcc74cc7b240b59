using UnityEngine;

namespace PriraRen.Skeleton
{
	/// <summary>
	/// One step of the boot sequence: Init starts it, and it sets IsBootFinished once done.
	/// </summary>
	public abstract class AbstractBootInstance : MonoBehaviour
	{
		public bool IsBootFinished { get; protected set; }

		public abstract void Init();
	}
}
