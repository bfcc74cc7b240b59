/*
 * Connects the VIP pass panel to the message service. SHOW_VIP_PASS_PANEL populates and opens the
 * panel, HIDE_VIP_PASS_PANEL closes it, and REFRESH_VIP_UI_DATA_ITEM swaps in a new shop item and
 * its cost. Panel button events become outgoing messages for buying or skipping, and the panel's
 * animate-in event starts its reward stacks. Both reward stacks report to a shared counter, and
 * the next button is shown once both have finished. The open flag kept by show and hide lets an
 * IAP product data arrival send VIP_PASS_STATE only while the panel is open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VipPassMediator : MonoBehaviour
{
    [SerializeField]
    private VipPassPanel m_vipPassPanel;
    [SerializeField]
    private AudioPlayer m_audioPlayer;
    [SerializeField]
    private VipRewardStackDisplay m_instantRewardStack;
    [SerializeField]
    private VipRewardStackDisplay m_levelUpRewardStack;

    private ShopUIDataItem m_vipShopUIDataItem;
    private MessageService m_messageService;
    private GameConfigService m_gameConfigService;

    private bool m_VIPPanelOpen;
    private int m_stackAnimationsCompleted;
    /// <summary>
    /// Matches the two stacks subscribed in OnEnable; StackingAnimationFinished shows the next
    /// button when the counter reaches exactly this value.
    /// </summary>
    private int m_completedStacksRequired = 2;

    private void Awake()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();

        // These subscriptions are made once in Awake and removed in OnDestroy, not tied to
        // OnEnable/OnDisable like the panel and stack events below.
        m_messageService.Subscribe("SHOW_VIP_PASS_PANEL", ShowPanel);
        m_messageService.Subscribe("HIDE_VIP_PASS_PANEL", HidePanel);

        m_messageService.Subscribe("REFRESH_VIP_UI_DATA_ITEM", SetVIPShopUIDataItem);
    }

    /// <summary>
    /// The panel, config and stack handlers are attached here and detached in OnDisable, while the
    /// message handlers from Awake stay subscribed the whole time the object is disabled.
    /// </summary>
    private void OnEnable()
    {
        m_vipPassPanel.AnimatedIn += OnAnimatedIn;
        m_vipPassPanel.PurchasePressed += OnPurchasePressed;
        m_vipPassPanel.SkipPressed += OnSkipPressed;

        m_gameConfigService.GameItemConfig.OnIAPProductDataReceived += RefreshUIDataItem;

        m_instantRewardStack.StackAnimationFinished += StackingAnimationFinished;
        m_levelUpRewardStack.StackAnimationFinished += StackingAnimationFinished;
    }

    private void OnDisable()
    {
        m_vipPassPanel.AnimatedIn -= OnAnimatedIn;
        m_vipPassPanel.PurchasePressed -= OnPurchasePressed;
        m_vipPassPanel.SkipPressed -= OnSkipPressed;

        m_gameConfigService.GameItemConfig.OnIAPProductDataReceived -= RefreshUIDataItem;

        m_instantRewardStack.StackAnimationFinished -= StackingAnimationFinished;
        m_levelUpRewardStack.StackAnimationFinished -= StackingAnimationFinished;
    }

    private void OnDestroy()
    {
        m_messageService.Unsubscribe("SHOW_VIP_PASS_PANEL", ShowPanel);
        m_messageService.Unsubscribe("HIDE_VIP_PASS_PANEL", HidePanel);
        m_messageService.Unsubscribe("REFRESH_VIP_UI_DATA_ITEM", SetVIPShopUIDataItem);
    }

    /// <summary>
    /// Expects a_data[0] to be a VipRewardUIDataContainer and a_data[1] a ShopUIDataItem. The
    /// counter is reset first, so a reopened panel needs both stacks to finish again.
    /// </summary>
    private void ShowPanel(params object[] a_data)
    {
        m_stackAnimationsCompleted = 0;

        Populate((VipRewardUIDataContainer)a_data[0], (ShopUIDataItem)a_data[1]);

        m_vipPassPanel.gameObject.SetActive(true);
        m_audioPlayer.Play(0);

        m_VIPPanelOpen = true;
    }

    private void HidePanel(params object[] a_data)
    {
        m_vipPassPanel.gameObject.SetActive(false);

        m_VIPPanelOpen = false;
    }

    /// <summary>
    /// Rewards from levels at or below the current level go to previousRewards and the rest go to
    /// nextRewards. With CurrentLevel 2 and rewards at levels 1, 2 and 3, the items of levels 1 and
    /// 2 are previous and those of level 3 are next.
    /// </summary>
    private void Populate(VipRewardUIDataContainer a_vipRewardUIDataContainer, ShopUIDataItem a_vipShopUIDataItem)
    {
        List<VipRewardUIDataItem.RewardItem> previousRewards = new List<VipRewardUIDataItem.RewardItem>();
        List<VipRewardUIDataItem.RewardItem> nextRewards = new List<VipRewardUIDataItem.RewardItem>();

        foreach (var vipRewardUIDataItem in a_vipRewardUIDataContainer.VipRewards)
        {
            foreach (var rewardItem in vipRewardUIDataItem.Value.RewardItems)
            {
                if (a_vipRewardUIDataContainer.CurrentLevel >= vipRewardUIDataItem.Value.Level)
                {
                    previousRewards.Add(rewardItem);
                }
                else
                {
                    nextRewards.Add(rewardItem);
                }
            }
        }

        m_vipShopUIDataItem = a_vipShopUIDataItem;

        m_vipPassPanel.Populate(previousRewards, nextRewards, m_vipShopUIDataItem.Cost);
    }

    private void RefreshUIDataItem()
    {
        if (m_VIPPanelOpen)
        {
            m_messageService.Send("VIP_PASS_STATE", false);
        }
    }

    /// <summary>
    /// Replaces the stored item, so later purchases send the new one, and updates the price shown
    /// without repopulating the rewards.
    /// </summary>
    private void SetVIPShopUIDataItem(params object[] a_data)
    {
        m_vipShopUIDataItem = (ShopUIDataItem)a_data[0];

        m_vipPassPanel.RefreshCost(m_vipShopUIDataItem.Cost);
    }

    private void OnAnimatedIn()
    {
        m_vipPassPanel.ShowStacks();
    }

    /// <summary>
    /// Sends whichever shop item was stored last, by either Populate or SetVIPShopUIDataItem.
    /// </summary>
    private void OnPurchasePressed()
    {
        m_messageService.Send("ON_SHOP_BUY_PRESSED", m_vipShopUIDataItem, Origin.VIP_PASS);
    }

    private void OnSkipPressed()
    {
        m_messageService.Send("ON_CHANGE_WORKORDER_SELECT_STATE");
    }

    /// <summary>
    /// The == test shows the next button once, when the second stack finishes; any further finish
    /// before the next ShowPanel does nothing.
    /// </summary>
    private void StackingAnimationFinished()
    {
        m_stackAnimationsCompleted++;

        if (m_stackAnimationsCompleted == m_completedStacksRequired)
        {
            m_vipPassPanel.ShowNextButton(true);
        }
    }
}
