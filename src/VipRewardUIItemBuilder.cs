using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the VIP reward UI data from the catalogue's VIP rewards, and names the depot sprite.
/// </summary>
public class VipRewardUIItemBuilder : MonoBehaviour
{
	[SerializeField]
	private string m_defaultDepotImageName = "depot";

	private GameConfigService m_gameConfigService;

	private void Awake()
	{
		m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
	}

	/// <summary>
	/// Name of the depot sprite: the first icon of the highest-level depot reward the player owns,
	/// else the default depot's.
	/// </summary>
	public string GetCurrentDepotImageName()
	{
		GameItemsConfig t_config = m_gameConfigService.GameItemConfig;
		string t_name = m_defaultDepotImageName;
		int t_level = int.MinValue;
		foreach (GCGameItemBase t_item in t_config.GameItemsDataList)
		{
			VipRewardNonConsumable t_reward = t_item as VipRewardNonConsumable;
			if (t_reward != null && t_reward.VipRewardType == EVipRewardType.DEPOT && t_reward.Level > t_level && t_config.IsItemOwned(t_reward.ItemID))
			{
				t_level = t_reward.Level;
				t_name = t_reward.IconImageNames[0];
			}
		}
		return t_name;
	}

	public bool IsVipOwned()
	{
		return m_gameConfigService.GameItemConfig.IsItemOwned(m_gameConfigService.GameConfig.VipPass.m_itemID);
	}

	/// <summary>
	/// Every VIP reward in the game, by level, for a player at a_playerLevel.
	/// </summary>
	public VipRewardUIDataContainer GetVipRewardUIDataContainer(int a_playerLevel)
	{
		GameItemsConfig t_config = m_gameConfigService.GameItemConfig;
		bool t_vipOwned = IsVipOwned();
		VipRewardUIDataContainer t_container = new VipRewardUIDataContainer { CurrentLevel = a_playerLevel, VipRewards = new Dictionary<int, VipRewardUIDataItem>() };
		foreach (GCGameItemBase t_item in t_config.GameItemsDataList)
		{
			VipRewardNonConsumable t_reward = t_item as VipRewardNonConsumable;
			if (t_reward == null || !t_reward.IsIncludedInGame)
			{
				continue;
			}
			VipRewardUIDataItem t_levelItem;
			if (!t_container.VipRewards.TryGetValue(t_reward.Level, out t_levelItem))
			{
				t_levelItem = new VipRewardUIDataItem { Level = t_reward.Level, RewardItems = new List<VipRewardUIDataItem.RewardItem>() };
				t_container.VipRewards.Add(t_reward.Level, t_levelItem);
			}
			t_levelItem.RewardItems.Add(new VipRewardUIDataItem.RewardItem
			{
				Reward = t_reward,
				CanClaim = t_vipOwned && !t_config.IsItemOwned(t_reward.ItemID) && t_reward.Level <= a_playerLevel
			});
		}
		return t_container;
	}
}
