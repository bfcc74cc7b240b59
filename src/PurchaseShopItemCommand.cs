/*
 * Buys a shop item: a_data[0] is the ShopUIDataItem and a_data[1] the Origin. The bought-icon
 * update carries the item's sprite name.
 */
using UnityEngine;

public class PurchaseShopItemCommand : AbstractCommand 
{
    private ShopManager m_shopManager;
    private MessageService m_messageService;

	public PurchaseShopItemCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
		: base(a_targetMessage, a_dependancyContainer)
	{
        m_shopManager      = a_dependancyContainer.Get<ShopManager>();
        m_messageService   = a_dependancyContainer.Get<MessageService>();
    }

	protected override void Execute(object[] a_data)
	{
		ShopUIDataItem dataItem = (ShopUIDataItem)a_data[0];
        Origin origin           = (Origin)a_data[1];

        // Sent before, and regardless of, the BuyItem call.
        m_messageService.Send("UPDATE_ITEM_BOUGHT_ICON", new object[] {dataItem.SpriteName});

        m_shopManager.BuyItem(dataItem, origin); //This is either a consumable or cosmetic, both inherited from GCGameitem
	}
}
