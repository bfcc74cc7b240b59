/// <summary>
/// Tunable balance numbers, returned by GameBalanceService.Data.
/// </summary>
[System.Serializable]
public class GameBalanceData
{
	public int GemCostToSavePowerups;
	public int GemCostToPurchasePowerup;
	public int TokenCostToPurchasePowerup;
	public int ShopLootboxUnlockTimeMinutes;
}
