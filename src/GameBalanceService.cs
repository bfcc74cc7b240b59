using UnityEngine;

/// <summary>
/// Gives the game's balance numbers, read from the data file GameBalanceData.
/// </summary>
public class GameBalanceService
{
	public GameBalanceData Data { get; } = JsonUtility.FromJson<GameBalanceData>(Resources.Load<TextAsset>("GameBalanceData").text);
}
