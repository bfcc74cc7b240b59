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
}
