using UnityEngine;

/// <summary>
/// Entry to the item system: the item catalogue and the game's item references.
/// </summary>
public class GameConfigService
{
	/// <summary>
	/// Item catalogue, ownership and purchases.
	/// </summary>
	public GameItemsConfig GameItemConfig { get; } = new GameItemsConfig();

	/// <summary>
	/// References to the game's key items: the scene's ElveDorGameConfigManager asset.
	/// </summary>
	public ElveDorGameConfigManager GameConfig { get; } = Resources.Load<ElveDorGameConfigManager>("ElveDorGameConfigManager");
}
