using UnityEngine;

/// <summary>
/// The lost package that a run may hold: once the player owns the lost package slot, each run spawns one on the map;
/// the vehicle (tag "Player") entering its trigger finds it, and a completed run delivers it.
/// </summary>
public class LostPackageManager : MonoBehaviour
{
	private GameConfigService m_gameConfigService;
	private bool m_isUnlocked;
	private bool m_isSpawned;
	private bool m_isFound;

	private void Awake()
	{
		m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
	}

	public bool HasLostBox()
	{
		return m_isFound;
	}

	public void ProcessDelivered()
	{
		m_isFound = false;
		m_isSpawned = false;
	}

	public void UpdateLockState()
	{
		m_isUnlocked = m_gameConfigService.GameItemConfig.IsItemOwned(m_gameConfigService.GameConfig.LostPackageSlot.m_itemID);
	}

	/// <summary>
	/// Spawns the package if the slot is unlocked and it is not already out or found.
	/// </summary>
	public void SpawnLostPackage()
	{
		m_isSpawned = m_isUnlocked && !m_isFound;
	}

	private void OnTriggerEnter2D(Collider2D a_collider)
	{
		if (m_isSpawned && a_collider.CompareTag("Player"))
		{
			m_isSpawned = false;
			m_isFound = true;
		}
	}
}
