using UnityEngine;

/// <summary>
/// The lost package that a run may hold.
/// </summary>
public class LostPackageManager : MonoBehaviour
{
	public bool HasLostBox()
	{
		return false;
	}

	public void ProcessDelivered()
	{
	}

	public void UpdateLockState()
	{
	}

	public void SpawnLostPackage()
	{
	}
}
