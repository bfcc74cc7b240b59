/// <summary>
/// Refreshes the wallet displays on "UPDATE_WALLET": sends the owned gold and gems and the player's level to the top bar.
/// </summary>
public class UpdateWalletCommand : AbstractCommand
{
	public UpdateWalletCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
	{
	}

	protected override void Execute(object[] a_data)
	{
		GameItemsConfig t_items = m_dependancyContainer.Get<GameConfigService>().GameItemConfig;
		m_messageService.Send("UPDATE_GOLD", t_items.GetNumConsumableOwned<GoldConsumable>());
		m_messageService.Send("UPDATE_GEMS", t_items.GetNumConsumableOwned<GemConsumable>());
		m_messageService.Send("UPDATE_XP", m_dependancyContainer.Get<GamePlayerService>().GetPlayerLevel());
	}
}
