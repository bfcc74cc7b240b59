using System;
using UnityEngine;

/// <summary>
/// Screen shown when the local and cloud saves differ.
/// </summary>
public class DataConflictScreenLoader : MonoBehaviour
{
	/// <summary>
	/// Raised once the player has picked which save to keep.
	/// </summary>
	public event Action DataSelectionResolved;

	#region Button Events

	/// <summary>
	/// Either save button: the local save, or the cloud one (there is no cloud copy to load here).
	/// </summary>
	public void OnSaveSelected()
	{
		if (DataSelectionResolved != null)
		{
			DataSelectionResolved.Invoke();
		}
	}

	#endregion
}
