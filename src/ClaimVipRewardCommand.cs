/// <summary>
/// Grants a claimed VIP reward (a_data[0], its VipRewardUIDataItem.RewardItem) once: the reward item
/// becomes owned, a toolbox reward is opened (ON_OPEN_LOOT_BOX_PRESSED from Origin.VIP) and the map is
/// refreshed. Nothing is granted without the VIP pass, below the reward's level, or when the reward is already owned.
/// </summary>
public class ClaimVipRewardCommand : AbstractCommand
{
	private GameConfigService m_gameConfigService;
	private VipRewardUIItemBuilder m_vipRewardUIItemBuilder;
	private GamePlayerService m_gamePlayerService;

	public ClaimVipRewardCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
	{
		m_gameConfigService = a_dependancyContainer.Get<GameConfigService>();
		m_vipRewardUIItemBuilder = a_dependancyContainer.Get<VipRewardUIItemBuilder>();
		m_gamePlayerService = a_dependancyContainer.Get<GamePlayerService>();
	}

	protected override void Execute(object[] a_data)
	{
		VipRewardNonConsumable t_reward = ((VipRewardUIDataItem.RewardItem)a_data[0]).Reward;
		if (!m_vipRewardUIItemBuilder.IsVipOwned() || t_reward.Level > m_gamePlayerService.GetPlayerLevel() || m_gameConfigService.GameItemConfig.IsItemOwned(t_reward.ItemID))
		{
			return;
		}

		m_gameConfigService.GameItemConfig.PurchaseNonConsumableItem(t_reward);
		m_messageService.Send("SET_VIP_REWARD_PANEL_DATA", m_vipRewardUIItemBuilder.GetVipRewardUIDataContainer(m_gamePlayerService.GetPlayerLevel()));

		if (t_reward.VipRewardType != EVipRewardType.DEPOT)
		{
			LootBoxType t_box = t_reward.VipRewardType == EVipRewardType.MECHANICS_TOOLBOX ? LootBoxType.MECHANICS_TOOLBOX : LootBoxType.DECORATORS_TOOLBOX;
			m_messageService.Send(AppMessages.ON_OPEN_LOOT_BOX_PRESSED, t_box, Origin.VIP);
		}
	}
}
