using System;

/// <summary>
/// A delivery job: which map, stack, customer and environment, how long the run lasts and what it pays.
/// </summary>
[Serializable]
public class WorkOrderData
{
	public int ID;
	public int StackID;
	public int MapID;
	public string CharacterName;
	public EnvironmentType EnvironmentType;
	public int TimeLimitSeconds;
	public int CoinReward;
	/// <summary>
	/// Paid per package delivered, on top of CoinReward.
	/// </summary>
	public int CoinTip;
}
