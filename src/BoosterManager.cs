using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owned, equipped and active boosters, and the UI data items built from them. A booster is equipped while the player
/// owns its consumable (CRAFT_POWER_UP_PURCHASE_REQUEST gives one), and active once launched in the run.
/// </summary>
public class BoosterManager : MonoBehaviour
{
	/// <summary>
	/// The consumable class of each booster, indexed by BoosterType.
	/// </summary>
	private static readonly Type[] s_boosterItemTypes =
	{
		typeof(TurboBoostConsumable), typeof(StackFreezeConsumable), typeof(MonsterMiniConsumable), typeof(JumpGlideConsumable),
		typeof(BalloonStackConsumable)
	};

	[SerializeField]
	private BoosterUILibrary m_boosterUILibrary;

	private GameConfigService m_gameConfigService;
	private GamePlayerService m_gamePlayerService;

	private List<BoosterUIDataItem> m_boosterMachineUIItems = new List<BoosterUIDataItem>();

	/// <summary>
	/// The boosters equipped for the run.
	/// </summary>
	private List<BoosterUIDataItem> m_runBoosterUIItems = new List<BoosterUIDataItem>();

	private List<BoosterType> m_activeBoosters = new List<BoosterType>();

	private void Awake()
	{
		m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
		m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();
		ServiceLocator.GetService<MessageService>().Subscribe("CRAFT_POWER_UP_PURCHASE_REQUEST", CraftPowerUpPurchaseRequestHandler);
	}

	private void OnDestroy()
	{
		ServiceLocator.GetService<MessageService>().Unsubscribe("CRAFT_POWER_UP_PURCHASE_REQUEST", CraftPowerUpPurchaseRequestHandler);
	}

	public List<BoosterUIDataItem> GetActiveBoosterUIItems()
	{
		return m_runBoosterUIItems;
	}

	/// <summary>
	/// One item per booster that the player's level unlocks.
	/// </summary>
	public List<BoosterUIDataItem> GetBoosterMachineUIItems(LevelupRewardData a_levelupRewardData)
	{
		m_boosterMachineUIItems = a_levelupRewardData.GetAvailableBoosters(m_gamePlayerService.GetPlayerLevel()).ConvertAll((BoosterLevelReward t_reward) =>
			new BoosterUIDataItem { Type = t_reward.BoosterType, Sprite = m_boosterUILibrary.GetSpriteByType(t_reward.BoosterType) });
		return m_boosterMachineUIItems;
	}

	public List<BoosterUIDataItem> GetRewardedBoostersUIItems(LevelupRewardData a_levelupRewardData)
	{
		return GetBoosterMachineUIItems(a_levelupRewardData);
	}

	public List<BoosterUIDataItem> GetEquippedBoosterUIItems(List<BoosterUIDataItem> a_items)
	{
		return a_items.FindAll((BoosterUIDataItem t_item) => IsOwned(t_item.Type));
	}

	public List<BoosterUIDataItem> GetUnequippedBoosterUIItems(List<BoosterUIDataItem> a_items)
	{
		return a_items.FindAll((BoosterUIDataItem t_item) => !IsOwned(t_item.Type));
	}

	/// <summary>
	/// The items launched since SetBoostersInactive.
	/// </summary>
	public List<BoosterUIDataItem> GetUsedBoosterUIItems(List<BoosterUIDataItem> a_items)
	{
		return a_items.FindAll((BoosterUIDataItem t_item) => m_activeBoosters.Contains(t_item.Type));
	}

	public void InitialiseEquippedBoosterConsumables(List<BoosterUIDataItem> a_items)
	{
		m_runBoosterUIItems = a_items;
	}

	public void SetBoosterActive(BoosterType a_type, bool a_active)
	{
		m_activeBoosters.Remove(a_type);
		if (a_active)
		{
			m_activeBoosters.Add(a_type);
		}
	}

	public void SetBoostersInactive()
	{
		m_activeBoosters.Clear();
	}

	/// <summary>
	/// Gives back one of each booster launched since SetBoostersInactive; they then count as unused.
	/// </summary>
	public void ReturnUsedBoosters()
	{
		m_activeBoosters.ForEach((BoosterType t_type) => m_gameConfigService.GameItemConfig.PurchaseItem(GetBoosterItem(t_type), null, 1, true, true, false, Origin.PURCHASE_BOOSTER));
		SetBoostersInactive();
	}

	/// <summary>
	/// The run's boosters become the machine's items now owned, the crafted ones included.
	/// </summary>
	public void UpdateBoosterMachineUIItems()
	{
		m_runBoosterUIItems = GetEquippedBoosterUIItems(m_boosterMachineUIItems);
	}

	private void CraftPowerUpPurchaseRequestHandler(params object[] a_data)
	{
		m_gameConfigService.GameItemConfig.PurchaseItem(GetBoosterItem(((BoosterUIDataItem)a_data[0]).Type), null, 1, true, true, false, Origin.PURCHASE_BOOSTER);
	}

	private bool IsOwned(BoosterType a_type)
	{
		return m_gameConfigService.GameItemConfig.IsItemOwned(GetBoosterItem(a_type).ItemID);
	}

	private GCGameItemBase GetBoosterItem(BoosterType a_type)
	{
		return m_gameConfigService.GameItemConfig.GameItemsDataList.Find((GCGameItemBase t_item) => t_item.GetType() == s_boosterItemTypes[(int)a_type]);
	}
}
