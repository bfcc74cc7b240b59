/// <summary>
/// Builds the UI items of an opened loot box.
/// </summary>
public class LootUIItemBuilder
{
}
