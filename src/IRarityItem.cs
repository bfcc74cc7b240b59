/// <summary>
/// Item with a rarity.
/// </summary>
public interface IRarityItem
{
	Rarity Rarity { get; }
}
