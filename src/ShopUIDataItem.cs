/// <summary>
/// One entry of the shop.
/// </summary>
public class ShopUIDataItem
{
	public string SpriteName;
	public GCGameItemBase GCGameItem;
	public ShopItemType ShopItemType;
	public string Cost;
}
