/// <summary>
/// One rolled entry of a loot box.
/// </summary>
public class LootResult
{
}
