/*
 * Shows the game over screen after a failed run. It resets the booster launcher, pauses the run
 * timer and hides the HUD. It then sends the game over panel four values: the boosters used in the
 * run, the gem cost to keep power-ups, whether the booster machine is open at the player's level,
 * and the equipped boosters. Last, it records the fail screen with analytics.
 */
using PriraRen.Skeleton.Unity.MessageService;
using PriraRen.Skeleton.Unity.Dependency;
using PriraRen.Skeleton.Dependency;
using System.Collections.Generic;
using UnityEngine;

public class GameFailStateCommand : AbstractCommand
{
    private BoosterManager m_boosterManager;
    private GameBalanceService m_gameBalanceService;
	private RunTimer m_runTimer;
    private GameOverManager m_gameOverManager;
    private GameConfigService m_gameConfigService;
    private LocalisationData m_localisationData;
    private BoosterLauncher m_boosterLauncher;
    private GamePlayerService m_gamePlayerService;
    private LevelupRewardData m_levelupRewardData;

    public GameFailStateCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_boosterManager = m_dependancyContainer.Get<BoosterManager>();
        m_runTimer = m_dependancyContainer.Get<RunTimer>();
        m_gameBalanceService = m_dependancyContainer.Get<GameBalanceService>();
        m_gameOverManager = m_dependancyContainer.Get<GameOverManager>();
        m_gameConfigService = m_dependancyContainer.Get<GameConfigService>();
        m_localisationData = m_dependancyContainer.Get<LocalisationData>();
        m_boosterLauncher = a_dependancyContainer.Get<BoosterLauncher>();
        m_gamePlayerService = a_dependancyContainer.Get<GamePlayerService>();
        m_levelupRewardData = a_dependancyContainer.Get<LevelupRewardData>();
    }

    protected override void Execute(object[] a_data)
    {
        m_boosterLauncher.Reset();
        ShowGameOverPanel();
    }

    private void ShowGameOverPanel()
    {
        m_runTimer.Pause();
        m_messageService.Send("HIDE_HUD_PANEL");
        // The used and equipped lists below are both filtered from this one rewarded list, which
        // comes from the level reward data.
        List<BoosterUIDataItem> rewardedBoosterUIItems = m_boosterManager.GetRewardedBoostersUIItems(m_levelupRewardData);
        List<BoosterUIDataItem> usedBoosterUIItems = m_boosterManager.GetUsedBoosterUIItems(rewardedBoosterUIItems);
        List<BoosterUIDataItem> boosterUIItems = m_boosterManager.GetEquippedBoosterUIItems(rewardedBoosterUIItems);

        // GemCostToSavePowerups from the balance data is the price shown for keeping power-ups.
        int powerUpRetentionCost = m_gameBalanceService.Data.GemCostToSavePowerups;

        int playerLvl = m_gamePlayerService.GetPlayerLevel();

        // The level reward data decides availability from the current player level.
        bool isBoosterMachineAvaliable = m_levelupRewardData.IsBoosterMachineAvalable(playerLvl);

        m_messageService.Send(
            "SHOW_GAME_OVER_PANEL",
            usedBoosterUIItems,
            powerUpRetentionCost,
            isBoosterMachineAvaliable,
            boosterUIItems);

        AnalyticsHelper.Instance.UpdateScreen(AnalyticsHelper.ScreenName.FAIL);
    }
}
