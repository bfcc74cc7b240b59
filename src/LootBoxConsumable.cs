using System;
using UnityEngine;

/// <summary>
/// Loot box; Type says which box it opens.
/// </summary>
[Serializable]
public class LootBoxConsumable : GCConsumableGameItem
{
	[SerializeField]
	private LootBoxType m_type;

	public LootBoxType Type
	{
		get
		{
			return this.m_type;
		}
	}
}
