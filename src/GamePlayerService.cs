/// <summary>
/// The player's data: level, order-board slots, special event state.
/// </summary>
public class GamePlayerService
{
	public PlayerData Data { get; } = new PlayerData();

	public int GetPlayerLevel()
	{
		return Data.PlayerLevel;
	}

	public void SetPlayerLevel(int a_level)
	{
		Data.PlayerLevel = a_level;
	}

	/// <summary>
	/// The player's data is not written to a file yet.
	/// </summary>
	public void Save()
	{
	}
}
