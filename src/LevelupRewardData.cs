using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-level costs and rewards (a booster, a bonus cosmetic), and the level that opens the booster machine.
/// </summary>
public class LevelupRewardData : ScriptableObject
{
	[SerializeField]
	private int m_boosterMachineUnlockLevel;

	/// <summary>
	/// One entry per level, held as the concrete type so the asset can be filled from JSON.
	/// </summary>
	[SerializeField]
	private List<BoosterLevelReward> m_levelRewards = new List<BoosterLevelReward>();

	/// <summary>
	/// Null when the table has no entry for the level.
	/// </summary>
	public AbstractLevelReward GetLevelReward(int a_level)
	{
		return this.m_levelRewards.Find((BoosterLevelReward t_reward) => t_reward.Level == a_level);
	}

	public bool IsBoosterMachineAvalable(int a_playerLevel)
	{
		return a_playerLevel >= this.m_boosterMachineUnlockLevel;
	}

	/// <summary>
	/// Every booster reward up to and including the player's level.
	/// </summary>
	public List<BoosterLevelReward> GetAvailableBoosters(int a_playerLevel)
	{
		return this.m_levelRewards.FindAll((BoosterLevelReward t_reward) => t_reward.Level <= a_playerLevel);
	}

	/// <summary>
	/// The bonus cosmetics of every level up to and including the player's.
	/// </summary>
	public List<string> GetBonusItemIDs(int a_playerLevel)
	{
		return this.m_levelRewards.FindAll((BoosterLevelReward t_reward) => t_reward.Level <= a_playerLevel && !string.IsNullOrEmpty(t_reward.BonusItemID))
			.ConvertAll((BoosterLevelReward t_reward) => t_reward.BonusItemID);
	}
}
