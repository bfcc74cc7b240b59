using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owned, equipped and active boosters, and the UI data items built from them.
/// </summary>
public class BoosterManager : MonoBehaviour
{
	public List<BoosterUIDataItem> GetActiveBoosterUIItems()
	{
		return new List<BoosterUIDataItem>();
	}

	public List<BoosterUIDataItem> GetBoosterMachineUIItems(LevelupRewardData a_levelupRewardData)
	{
		return new List<BoosterUIDataItem>();
	}

	public List<BoosterUIDataItem> GetRewardedBoostersUIItems(LevelupRewardData a_levelupRewardData)
	{
		return new List<BoosterUIDataItem>();
	}

	public List<BoosterUIDataItem> GetEquippedBoosterUIItems(List<BoosterUIDataItem> a_items)
	{
		return new List<BoosterUIDataItem>();
	}

	public List<BoosterUIDataItem> GetUnequippedBoosterUIItems(List<BoosterUIDataItem> a_items)
	{
		return new List<BoosterUIDataItem>();
	}

	public List<BoosterUIDataItem> GetUsedBoosterUIItems(List<BoosterUIDataItem> a_items)
	{
		return new List<BoosterUIDataItem>();
	}

	public void InitialiseEquippedBoosterConsumables(List<BoosterUIDataItem> a_items)
	{
	}

	public void SetBoosterActive(BoosterType a_type, bool a_active)
	{
	}

	public void SetBoostersInactive()
	{
	}

	public void UpdateBoosterMachineUIItems()
	{
	}
}
