using System;
using UnityEngine;

/// <summary>
/// Stackable item (currencies, tokens, boosters, loot boxes) owned as a count.
/// </summary>
[Serializable]
public class GCConsumableGameItem : GCGameItemBase
{
	[SerializeField]
	private int[] m_softCurrencyCost;

	/// <summary>
	/// Price in soft currency; index 0 is the coin price.
	/// </summary>
	public int[] SoftCurrencyCost
	{
		get
		{
			return this.m_softCurrencyCost;
		}
	}
}
