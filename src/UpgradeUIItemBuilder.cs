using AssetBundleManagement;

/// <summary>
/// Builds the UpgradeUIDataItem of the next level-up; at the top level there is none, so it costs nothing and is not ready.
/// </summary>
public class UpgradeUIItemBuilder
{
	public UpgradeUIDataItem GetUpgradeItems(UpgradeManager a_upgradeManager, LevelupRewardData a_levelupRewardData, LocalisationData a_localisationData,
		GamePlayerService a_gamePlayerService, GameConfigService a_gameConfigService, AssetVendor a_assetVendor, SpriteRepositoryController a_sprites)
	{
		int t_level = a_gamePlayerService.Data.PlayerLevel + 1;
		AbstractLevelReward t_reward = a_levelupRewardData.GetLevelReward(t_level);
		return new UpgradeUIDataItem
		{
			UnlockLevel = t_level,
			GoldCost = t_reward == null ? 0 : t_reward.CoinCost,
			TokenCostPerType = t_reward == null ? 0 : t_reward.TokenCostPerType,
			TokensOwned = a_upgradeManager.GetTokensOwned(),
			IsUpgradeReady = a_upgradeManager.IsUpgradeReady(t_reward),
			ToolboxButtonSprite = GetBoxButtonSprite("button_toolbox", LootBoxType.MECHANICS_TOOLBOX, a_gameConfigService, a_sprites),
			PaintboxButtonSprite = GetBoxButtonSprite("button_paintbox", LootBoxType.DECORATORS_TOOLBOX, a_gameConfigService, a_sprites)
		};
	}

	/// <summary>
	/// The "_ready" sprite when the gold owned pays for the box.
	/// </summary>
	private UnityEngine.Sprite GetBoxButtonSprite(string a_spriteName, LootBoxType a_type, GameConfigService a_gameConfigService, SpriteRepositoryController a_sprites)
	{
		GameItemsConfig t_items = a_gameConfigService.GameItemConfig;
		LootBoxConsumable t_box = (LootBoxConsumable)t_items.GameItemsDataList.Find((GCGameItemBase t_item) => t_item is LootBoxConsumable && ((LootBoxConsumable)t_item).Type == a_type);
		bool t_affordable = t_items.GetNumConsumableOwned<GoldConsumable>() >= t_box.SoftCurrencyCost[0];
		return a_sprites.GetSprite(t_affordable ? a_spriteName + "_ready" : a_spriteName);
	}
}
