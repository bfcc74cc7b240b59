using System;

/// <summary>
/// A delivery job: which map, stack, customer and environment, and what it pays.
/// </summary>
[Serializable]
public class WorkOrderData
{
	public int ID;
	public int StackID;
	public int MapID;
	public string CharacterName;
	public EnvironmentType EnvironmentType;
	public int CoinReward;
	/// <summary>
	/// Paid per package delivered, on top of CoinReward.
	/// </summary>
	public int CoinTip;
}
