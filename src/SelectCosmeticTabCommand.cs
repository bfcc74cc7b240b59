/// <summary>
/// A cosmetics tab pressed (a_data[0], its CosmeticType): the type is selected and the screen is
/// refreshed with its cosmetics (MENU_COSMETICS_STATE).
/// </summary>
public class SelectCosmeticTabCommand : AbstractCommand
{
	private CosmeticsManager m_cosmeticsManager;

	public SelectCosmeticTabCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
	{
		m_cosmeticsManager = a_dependancyContainer.Get<CosmeticsManager>();
	}

	protected override void Execute(object[] a_data)
	{
		m_cosmeticsManager.SelectedCosmeticType = (CosmeticType)a_data[0];
		m_messageService.Send("MENU_COSMETICS_STATE", false, UpgradeCosmeticsScreen.COSMETICS);
	}
}
