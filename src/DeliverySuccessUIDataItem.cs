using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the delivery success panel shows: coins, tip, stack, flags and upgrade progress.
/// </summary>
public class DeliverySuccessUIDataItem
{
	public bool IsSpecialPackageStack;
	public bool IsExtraCoinsActive;
	public bool IsLostPackageFound;
	public bool IsUpgradeReady;
	public bool IsSpecialPackageDelivered;
	public bool IsFreeLootBoxReady;
	public Stack Stack;
	public int SpecialPackageIndex;
	public int CoinsEarnedMinusTip;
	public int CoinTip;
	public int PackagesDeliveredAmount;
	public int TokenCostPerType;
	public int GoldCost;
	public int GoldOwned;
	public int GoldOwnedMinusTip;
	public List<int> TokensOwned;
	public Sprite CharacterSprite;
}
