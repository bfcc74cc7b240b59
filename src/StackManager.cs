using System;
using UnityEngine;

/// <summary>
/// The stack of packages on the vehicle.
/// </summary>
public class StackManager : MonoBehaviour
{
	/// <summary>
	/// Raised when the last package of the stack hits the floor.
	/// </summary>
	public event Action LastPackageHitFloor;

	public bool HasSpecialPackage { get; private set; }

	public void SetupStack(Stack a_stack, int a_specialPackageIndex, bool a_flag)
	{
	}

	public int GetDeliveredPackageCount()
	{
		return 0;
	}

	public bool StillHasSpecialPackage()
	{
		return false;
	}

	public void ThawStack(VehicleManager a_vehicleManager)
	{
	}

	public void Pause()
	{
	}

	public void UnPause()
	{
	}

	public void Reset()
	{
	}
}
