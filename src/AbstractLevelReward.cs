using System;

/// <summary>
/// What reaching one player level costs.
/// </summary>
[Serializable]
public abstract class AbstractLevelReward
{
	public int Level;
	public int CoinCost;
	/// <summary>
	/// Tokens of each of the four upgrade types.
	/// </summary>
	public int TokenCostPerType;
	/// <summary>
	/// The cosmetic given on reaching the level; empty for none.
	/// </summary>
	public string BonusItemID;
}
