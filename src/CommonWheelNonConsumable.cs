/*
 * Defines a common-rarity wheel cosmetic as a non-consumable item, shown in the editor as
 * Wheel/Common.
 */
using System;
using UnityEngine;

[Serializable]
public class CommonWheelNonConsumable : GCNonConsumableGameItem, IRarityItem, ICosmeticItem
{
	public Rarity Rarity
	{
		get
		{
			return Rarity.COMMON;
		}
	}

	public CosmeticType CosmeticType
	{
		get
		{
			return CosmeticType.WHEELS;
		}
	}

	public override string EditorItemTypeName
	{
		get
		{
			return "Wheel/Common";
		}
	}
}
