using AssetBundleManagement;

/// <summary>
/// Builds the UpgradeUIDataItem of the next level-up.
/// </summary>
public class UpgradeUIItemBuilder
{
	public UpgradeUIDataItem GetUpgradeItems(UpgradeManager a_upgradeManager, LevelupRewardData a_levelupRewardData, LocalisationData a_localisationData,
		GamePlayerService a_gamePlayerService, GameConfigService a_gameConfigService, AssetVendor a_assetVendor, SpriteRepositoryController a_sprites)
	{
		return null;
	}
}
