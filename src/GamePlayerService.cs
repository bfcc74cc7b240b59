using PriraRen.SaveLoad;

/// <summary>
/// The player's data: level, order-board slots, special event state. Read from the last Save, else a new player's.
/// </summary>
public class GamePlayerService
{
	private const string c_saveFile = "player";

	public PlayerData Data { get; } = SaveLoadManager.LoadFile<PlayerData>(c_saveFile) ?? new PlayerData();

	public int GetPlayerLevel()
	{
		return Data.PlayerLevel;
	}

	/// <summary>
	/// Saves the new level.
	/// </summary>
	public void SetPlayerLevel(int a_level)
	{
		Data.PlayerLevel = a_level;
		Save();
	}

	public void Save()
	{
		SaveLoadManager.SaveFile(c_saveFile, Data);
	}
}
