using System;
using UnityEngine;

/// <summary>
/// The player's vehicle: pedals, pause, reset and upgrade level.
/// </summary>
public class VehicleManager : MonoBehaviour
{
	public event Action Stopped;
	public event Action UpsideDown;

	/// <summary>
	/// Whether the player controls the vehicle.
	/// </summary>
	public bool IsActive { get; set; }

	public void Gas()
	{
	}

	public void ReleaseGas()
	{
	}

	public void Brake()
	{
	}

	public void ReleaseBrake()
	{
	}

	public bool IsUpsideDownOnTheRoad()
	{
		return false;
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

	public void SetRunComplete()
	{
	}

	public void SetUpgradeLevel(WorkOrderData a_workOrder)
	{
	}
}
