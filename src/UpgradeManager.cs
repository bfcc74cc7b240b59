/*
 * Decides whether the player can afford the next level-up and reports that result whenever
 * consumables change. OnEnable subscribes to the item config's spent and actioned events, and each
 * handler sends CHECK_UPGRADE_NOTIFICATION with the result of IsUpgradeReady. Awake must run first
 * to cache the item config used there. Other methods pass the level-up data and services to a UI
 * builder, list owned token counts and play the level-up sound.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpgradeManager : MonoBehaviour
{
    [SerializeField] LevelupRewardData m_levelupRewardData;
    [SerializeField] AudioPlayer m_audioPlayer;

    GameConfigService m_gameConfigService;
    GameItemsConfig m_gameItemConfig;
    GamePlayerService m_gamePlayerService;
    MessageService m_messageService;

    private void Awake()
    {
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
        m_gameItemConfig = m_gameConfigService.GameItemConfig;
        m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();
        m_messageService = ServiceLocator.GetService<MessageService>();
    }

    void OnEnable()
    {
        m_gameItemConfig.OnConsumableGameItemSpent += OnConsumableGameItemSpent;
        m_gameItemConfig.OnConsumableGameItemActioned += OnConsumableGameItemActioned;
    }

    void OnDisable()
    {
        m_gameItemConfig.OnConsumableGameItemSpent -= OnConsumableGameItemSpent;
        m_gameItemConfig.OnConsumableGameItemActioned -= OnConsumableGameItemActioned;
    }

    public UpgradeUIDataItem GetUpgradeItems(UpgradeUIItemBuilder a_upgradeUIItemBuilder, LocalisationData a_localisationData, AssetBundleManagement.AssetVendor a_assetVendor, SpriteRepositoryController a_spriteRepositoryController)
    {
        return a_upgradeUIItemBuilder.GetUpgradeItems(this, m_levelupRewardData, a_localisationData, m_gamePlayerService, m_gameConfigService, a_assetVendor, a_spriteRepositoryController);
    }

    /// <summary>
    /// The order is engine, handling, suspension, grip, so index 2 holds the suspension count.
    /// </summary>
    public List<int> GetTokensOwned()
    {
        return new List<int>()
        {
            m_gameItemConfig.GetNumConsumableOwned<TokenEngineConsumable>(),
            m_gameItemConfig.GetNumConsumableOwned<TokenHandlingConsumable>(),
            m_gameItemConfig.GetNumConsumableOwned<TokenSuspensionConsumable>(),
            m_gameItemConfig.GetNumConsumableOwned<TokenGripConsumable>()
        };
    }

    public bool IsUpgradeReady(AbstractLevelReward levelReward = null)
    {
        // With no reward passed in, the reward for the level after the current one is used. If no
        // reward exists for that level, the method returns false.
        if (levelReward == null)
        {
            int nextLevel = m_gamePlayerService.Data.PlayerLevel + 1;
            levelReward = m_levelupRewardData.GetLevelReward(nextLevel);
        }
        if (levelReward == null)
        {
            return false;
        }

        // Each of the four token counts must reach TokenCostPerType, and gold must reach CoinCost.
        // For example, with a cost of 3 tokens and 500 coins, owning 3, 3, 3 and 2 tokens fails on
        // grip even with plenty of gold.
        bool upgradeIsReady = true;
        if (levelReward.TokenCostPerType > m_gameItemConfig.GetNumConsumableOwned<TokenEngineConsumable>())
        {
            upgradeIsReady = false;
        }
        if (levelReward.TokenCostPerType > m_gameItemConfig.GetNumConsumableOwned<TokenHandlingConsumable>())
        {
            upgradeIsReady = false;
        }
        if (levelReward.TokenCostPerType > m_gameItemConfig.GetNumConsumableOwned<TokenSuspensionConsumable>())
        {
            upgradeIsReady = false;
        }
        if (levelReward.TokenCostPerType > m_gameItemConfig.GetNumConsumableOwned<TokenGripConsumable>())
        {
            upgradeIsReady = false;
        }
        if (levelReward.CoinCost > m_gameItemConfig.GetNumConsumableOwned<GoldConsumable>())
        {
            upgradeIsReady = false;
        }

        return upgradeIsReady;
    }

    private void OnConsumableGameItemActioned(GCConsumableGameItem a_consumableitem, int a_quantity, GCGameItemBase a_parentitem)
    {
        m_messageService.Send("CHECK_UPGRADE_NOTIFICATION", IsUpgradeReady());
    }

    private void OnConsumableGameItemSpent(GCGameItemBase a_itembought, int a_quantity)
    {
        m_messageService.Send("CHECK_UPGRADE_NOTIFICATION", IsUpgradeReady());
    }

    public void PlayLevelUpSound()
    {
        // Plays the clip at index 0 of the assigned AudioPlayer.
        m_audioPlayer.Play(0);
    }
}
