/// <summary>
/// Builds the UI items of an opened loot box.
/// </summary>
public class LootUIItemBuilder
{
	/// <summary>
	/// Null for no loot.
	/// </summary>
	public LootUIDataItem GetItem(LootResult a_loot, SpriteRepositoryController a_sprites)
	{
		if (a_loot == null)
		{
			return null;
		}
		LootUIDataItem t_item = new LootUIDataItem();
		t_item.GameItem = a_loot.Item;
		t_item.Amount = a_loot.Amount;
		t_item.Sprite = a_sprites.GetSprite(a_loot.Item.ItemID);
		return t_item;
	}
}
