/*
 * Opens the booster machine screen. It clears the launcher and any active boosters, then splits
 * the booster UI items for the player's level rewards into equipped and unequipped lists. Those
 * lists seed the machine's pool, its current icon index and its purchase buttons. Last, it hides
 * the main menu and HUD and shows the booster panel and its buttons.
 */
using PriraRen.Skeleton.Unity.MessageService;
using PriraRen.Skeleton.Unity.Dependency;
using PriraRen.Skeleton.Dependency;
using System.Collections.Generic;

public class BoosterMachineStateCommand : AbstractCommand
{
    private BoosterMachineManager m_boosterMachineManager;
    private BoosterManager m_boosterManager;
    private LevelupRewardData m_levelupRewardData;
    private GamePlayerService m_gamePlayerService;
    private BoosterLauncher m_boosterLauncher; 

    public BoosterMachineStateCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_boosterMachineManager = m_dependancyContainer.Get<BoosterMachineManager>();
        m_boosterManager = m_dependancyContainer.Get<BoosterManager>();
        m_levelupRewardData = m_dependancyContainer.Get<LevelupRewardData>();
        m_gamePlayerService = m_dependancyContainer.Get<GamePlayerService>();
        m_boosterLauncher = m_dependancyContainer.Get<BoosterLauncher>();
    }

    protected override void Execute(object[] a_data)
    {
        // The launcher reset and booster deactivation run first, so the lists built below start
        // from a state with no boosters running.
        m_boosterLauncher.Reset();

        m_boosterManager.SetBoostersInactive();

        List<BoosterUIDataItem> boosterUIItems = m_boosterManager.GetBoosterMachineUIItems(m_levelupRewardData);

        List<BoosterUIDataItem> equippedBoosterUIItems = m_boosterManager.GetEquippedBoosterUIItems(boosterUIItems);

        // Consumables for the equipped boosters are set up before the unequipped list is taken
        // from the same full list.
        m_boosterManager.InitialiseEquippedBoosterConsumables(equippedBoosterUIItems);

        List<BoosterUIDataItem> unequippedBoosterUIItems = m_boosterManager.GetUnequippedBoosterUIItems(boosterUIItems);

        m_boosterMachineManager.SetBoosterUIItemsPool(unequippedBoosterUIItems);

        // The equipped count serves as the next icon index: with two boosters equipped, the index
        // is 2.
        m_boosterMachineManager.SetCurrentBoosterIconIndex(equippedBoosterUIItems.Count);

        List<BoosterButtonUIDataItem> boosterButtonUIItems = m_boosterMachineManager.GetBoosterPurchaseButtonUIItems(m_levelupRewardData, m_gamePlayerService, unequippedBoosterUIItems.Count);
        
        m_messageService.Send("HIDE_MAIN_MENU");
        m_messageService.Send("HIDE_HUD_PANEL");
        m_messageService.Send("SET_TOP_CONTAINER", SettingsBackState.HOME, ComponentState.ON, ComponentState.ON);
        // The last argument is true while the equipped count differs from
        // GameConstants.AMOUNT_OF_BOOSTERS_UNLOCKABLE, and false once the two are equal.
        m_messageService.Send("SHOW_BOOSTER_MACHINE_PANEL", equippedBoosterUIItems, boosterButtonUIItems, equippedBoosterUIItems.Count != GameConstants.AMOUNT_OF_BOOSTERS_UNLOCKABLE);
        
        m_messageService.Send("SHOW_BOOSTER_TOKEN_IN_BOOSTER_SCREEN");
        m_messageService.Send("TURN_BOOSTER_SCREEN_BUTTONS_ON");
    }
}
