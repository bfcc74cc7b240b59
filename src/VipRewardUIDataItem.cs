using System.Collections.Generic;

/// <summary>
/// The VIP rewards of one level.
/// </summary>
public class VipRewardUIDataItem
{
	public int Level;
	public List<RewardItem> RewardItems;

	/// <summary>
	/// One reward of the level.
	/// </summary>
	public class RewardItem
	{
	}
}
