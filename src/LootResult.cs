/// <summary>
/// One rolled entry of a loot box: the item and how many.
/// </summary>
public class LootResult
{
	public GCGameItemBase Item;
	public int Amount;

	public LootResult(GCGameItemBase a_item, int a_amount)
	{
		Item = a_item;
		Amount = a_amount;
	}
}
