/// <summary>
/// Shop tab to open.
/// </summary>
public enum ShopState
{
	OFFERS,
	GEMS,
	COINS,
	LOOT_BOXES
}

/// <summary>
/// Kind of shop entry; decides how ShopManager.BuyItem buys it.
/// </summary>
public enum ShopItemType
{
	OFFERS,
	NON_CONSUMABLE,
	IAP_GEMS,
	IAP_COINS,
	BOXES_FREE,
	BOXES_LOOT
}

/// <summary>
/// Loot box kinds; NO_BOX means none.
/// </summary>
public enum LootBoxType
{
	NO_BOX,
	FREE_BOX,
	MECHANICS_TOOLBOX,
	DECORATORS_TOOLBOX,
	SPECIAL_DELIVERY,
	TUTORIAL_BOX,
	TUTORIAL_BOX_2
}
