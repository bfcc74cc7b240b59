/// <summary>
/// Opens the shop (ON_SHOP_PRESSED with the tab's ShopState and the Origin): ShopManager keeps both and the state
/// becomes MENU_SHOP. Sent with no data (after a purchase, or when product data arrives), it sends the shop's items
/// again while the shop is open, and changes nothing else.
/// </summary>
public class ShopPressedCommand : AbstractCommand
{
	private ShopManager m_shopManager;
	private GameStateMachine m_gameStateMachine;

	public ShopPressedCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
	{
		m_shopManager = a_dependancyContainer.Get<ShopManager>();
		m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
	}

	protected override void Execute(object[] a_data)
	{
		if (a_data.Length == 0)
		{
			if (m_gameStateMachine.CurrentState == GameState.MENU_SHOP)
			{
				m_messageService.Send("SHOP_STATE");
			}
			return;
		}

		m_shopManager.ShopState = (ShopState)a_data[0];
		m_shopManager.Origin = (Origin)a_data[1];
		m_gameStateMachine.ChangeState(GameState.MENU_SHOP);
	}
}
