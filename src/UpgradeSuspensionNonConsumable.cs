/*
 * Non-consumable suspension upgrade item, listed in the editor as Upgrades/Suspension.
 */
using System;
using UnityEngine;

[Serializable]
public class UpgradeSuspensionNonConsumable : GCNonConsumableGameItem
{
	public override string EditorItemTypeName
	{
		get
		{
			return "Upgrades/Suspension";
		}
	}
}
