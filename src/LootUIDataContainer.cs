/// <summary>
/// What the loot box panel shows.
/// </summary>
public class LootUIDataContainer
{
}
