using System;
using UnityEngine;

/// <summary>
/// The stack of packages on the vehicle. The stack's colliders report to this object: each contact with the road
/// (layer GameConstants.ROADMASK) knocks off the top package, unless the stack is paused or frozen.
/// </summary>
public class StackManager : MonoBehaviour
{
	/// <summary>
	/// Raised when the last package of the stack hits the floor.
	/// </summary>
	public event Action LastPackageHitFloor;

	public bool HasSpecialPackage { get; private set; }
	public int SpecialPackageIndex { get; private set; } = -1;

	private int m_packagesOnBoard;
	private bool m_isFrozen;
	private bool m_isPaused;

	/// <summary>
	/// a_specialPackageIndex is -1 for none; a frozen stack loses nothing until ThawStack.
	/// </summary>
	public void SetupStack(Stack a_stack, int a_specialPackageIndex, bool a_isFrozen)
	{
		m_packagesOnBoard = a_stack.Packages.Count;
		SpecialPackageIndex = a_specialPackageIndex;
		HasSpecialPackage = a_specialPackageIndex >= 0;
		m_isFrozen = a_isFrozen;
	}

	/// <summary>
	/// Packages still on the vehicle: the bottom ones, as the top ones fall first.
	/// </summary>
	public int GetDeliveredPackageCount()
	{
		return m_packagesOnBoard;
	}

	public bool StillHasSpecialPackage()
	{
		return HasSpecialPackage && SpecialPackageIndex < m_packagesOnBoard;
	}

	public void ThawStack(VehicleManager a_vehicleManager)
	{
		m_isFrozen = false;
	}

	public void Pause()
	{
		m_isPaused = true;
	}

	public void UnPause()
	{
		m_isPaused = false;
	}

	public void Reset()
	{
		m_packagesOnBoard = 0;
		SpecialPackageIndex = -1;
		HasSpecialPackage = false;
		m_isFrozen = false;
		m_isPaused = false;
	}

	private void OnCollisionEnter2D(Collision2D a_collision)
	{
		if (m_isPaused || m_isFrozen || m_packagesOnBoard == 0 || a_collision.gameObject.layer != LayerMask.NameToLayer(GameConstants.ROADMASK))
		{
			return;
		}

		m_packagesOnBoard--;
		if (m_packagesOnBoard == 0 && LastPackageHitFloor != null)
		{
			LastPackageHitFloor();
		}
	}
}
