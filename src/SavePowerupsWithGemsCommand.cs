/// <summary>
/// The game-over panel's gem button (a_data[0]: the gem cost it shows). With enough gems the cost is spent, the boosters
/// used in the run are given back and the game-over panel is shown again, now offering the retry; with too few nothing is
/// spent and PLAYER_HAS_INSUFFICIENT_GEMS is sent, as the booster machine sends it.
/// </summary>
public class SavePowerupsWithGemsCommand : AbstractCommand
{
	private TransactionManager m_transactionManager;
	private BoosterManager m_boosterManager;

	public SavePowerupsWithGemsCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
	{
		m_transactionManager = a_dependancyContainer.Get<TransactionManager>();
		m_boosterManager = a_dependancyContainer.Get<BoosterManager>();
	}

	protected override void Execute(object[] a_data)
	{
		int t_gemCost = (int)a_data[0];
		if (m_transactionManager.SpendAmountOfItem<GemConsumable>(t_gemCost, Origin.PURCHASE_BOOSTER, true))
		{
			m_boosterManager.ReturnUsedBoosters();
			m_messageService.Send("GAME_FAIL_STATE");
		}
		else
		{
			m_messageService.Send("PLAYER_HAS_INSUFFICIENT_GEMS", t_gemCost);
		}
	}
}
