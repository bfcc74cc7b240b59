/// <summary>
/// Entry to the item system: the item catalogue and the game's item references.
/// </summary>
public class GameConfigService
{
	/// <summary>
	/// Item catalogue, ownership and purchases. Null until the catalogue is loaded.
	/// </summary>
	public GameItemsConfig GameItemConfig { get; }

	/// <summary>
	/// References to the game's key items. Null until the configuration is loaded.
	/// </summary>
	public ElveDorGameConfigManager GameConfig { get; }
}
