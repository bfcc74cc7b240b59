using System;
using System.Collections.Generic;

/// <summary>
/// One section of the VIP reward map: a level and its rewards.
/// </summary>
[Serializable]
public class MapSection
{
	public int Level;
	public List<VipRewardUIDataItem.RewardItem> Rewards;
}
