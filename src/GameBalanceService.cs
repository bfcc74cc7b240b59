/// <summary>
/// Gives the game's balance numbers.
/// </summary>
public class GameBalanceService
{
	/// <summary>
	/// A blank record until the balance is loaded.
	/// </summary>
	public GameBalanceData Data { get; } = new GameBalanceData();
}
