using System.Collections.Generic;

/// <summary>
/// The VIP rewards of one level.
/// </summary>
public class VipRewardUIDataItem
{
	public int Level;
	public List<RewardItem> RewardItems;

	/// <summary>
	/// One reward of the level. It can be claimed once the VIP pass is owned and the player has
	/// reached its level, and only while it is not claimed (owned) yet.
	/// </summary>
	public class RewardItem
	{
		public VipRewardNonConsumable Reward;
		public bool CanClaim;
	}
}
