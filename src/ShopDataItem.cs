using System;

/// <summary>
/// An entry of ShopData: the catalogue item sold, its kind and its icon.
/// </summary>
[Serializable]
public class ShopDataItem
{
	public GCGameItemReference Item;
	public ShopItemType ShopItemType;
	public string SpriteName;
}
