using System.Collections.Generic;

/// <summary>
/// The VIP rewards of every level, by level, and the player's current level.
/// </summary>
public class VipRewardUIDataContainer
{
	public int CurrentLevel;
	public Dictionary<int, VipRewardUIDataItem> VipRewards;
}
