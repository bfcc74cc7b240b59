/*
 * Serializable non-consumable VIP reward that holds a reward type, a level and icon image names
 * set in the inspector, all exposed read-only.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class VipRewardNonConsumable : GCNonConsumableGameItem 
{
	[SerializeField]
	private EVipRewardType m_vipRewardType;

	[SerializeField]
	private int m_level;

	[SerializeField]
	private List<string> m_iconImageNames;

	public override string EditorItemTypeName 
	{
		get
		{
			return "VipReward";
		}
	}

	public EVipRewardType VipRewardType
	{
		get
		{
			return this.m_vipRewardType;
		}
	}

	public int Level
	{
		get
		{
			return this.m_level;
		}
	}

	public List<string> IconImageNames
	{
		get
		{
			// Returns the stored list itself, so changes made by callers alter this item.
			return this.m_iconImageNames;
		}
	}
}
