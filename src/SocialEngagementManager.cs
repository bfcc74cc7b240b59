using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one social reward button at a time, rotating through the rewards not yet claimed.
/// </summary>
public class SocialEngagementManager : MonoBehaviour 
{
    #region Private Variables

    private MessageService m_messageService = null;
    private GameConfigService m_gameConfigService =null;

    private Dictionary<SocialEngagements, string> m_socialRewards = null;

    private bool m_rewardForLikeOnFocus = false;
    private bool m_rewardForNewsletterOnFocus = false;

    private bool m_allSocialEngagementsCompleted = false;

    private int m_currentSocialEngagementIndex = 0;
    #endregion


    #region MonoBehaviour
    private void Awake()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();

        m_messageService.Subscribe(AppMessages.DETERMINE_SOCIAL_ENGAGEMENT_BUTTON, DetermineWhatButtonToShow);
        m_messageService.Subscribe(AppMessages.CHECK_FB_CONNECT_REWARD, CheckIfFBConnectRewardHasBeenClaimed);
        m_messageService.Subscribe(AppMessages.GIVE_SOCIAL_REWARD, GiveSocialReward);
        // Reward IDs are read once here. Config changes after Awake are not seen.
        InitialiseItems();
    }

    private void OnDestroy()
    {
        m_messageService.Unsubscribe(AppMessages.DETERMINE_SOCIAL_ENGAGEMENT_BUTTON, DetermineWhatButtonToShow);
        m_messageService.Unsubscribe(AppMessages.CHECK_FB_CONNECT_REWARD, CheckIfFBConnectRewardHasBeenClaimed);
        m_messageService.Unsubscribe(AppMessages.GIVE_SOCIAL_REWARD, GiveSocialReward);
    }
    #endregion


#region Private Methods
    /// <summary>
    /// Each call shows the next unclaimed engagement in the order FB_CONNECT, FB_LIKE, NEWSLETTER.
    /// With all three open and the index at 0, calls show connect, like, newsletter, then connect
    /// again.
    /// </summary>
    private void DetermineWhatButtonToShow(params object[] a_data)
    {
        if(m_allSocialEngagementsCompleted == true)
            return;
        // List of available SocialEngagements
        List<SocialEngagements> availableSocialEngagements = new List<SocialEngagements>();

        // Check if any of the rewards are open or closed
        // and add the open ones to the list
        if(IsRewardClaimed(SocialEngagements.FB_CONNECT) == false)
        {
            availableSocialEngagements.Add(SocialEngagements.FB_CONNECT);
        }
        if(IsRewardClaimed(SocialEngagements.FB_LIKE) == false)
        {
            availableSocialEngagements.Add(SocialEngagements.FB_LIKE);
        }
        if(IsRewardClaimed(SocialEngagements.NEWSLETTER) == false)
        {
            availableSocialEngagements.Add(SocialEngagements.NEWSLETTER);
        }

        // If there is any to display...
        // Display them in turn on the next button.
        if(availableSocialEngagements.Count > 0)
        {
            // If we reach the last one, reset it to back to the first
            if(m_currentSocialEngagementIndex >= availableSocialEngagements.Count)
            {
                m_currentSocialEngagementIndex = 0;
            }

            // Call message and send it over to the UI to display
            m_messageService.Send(AppMessages.UPDATE_SOCIAL_ENGAGEMENT_BUTTON, availableSocialEngagements[m_currentSocialEngagementIndex++]);
        }

        // Otherwise remove social buttons from UI.
        if(availableSocialEngagements.Count == 0)
        {
            // Latched: once nothing is left, later calls return at once and never recheck. The
            // message without an argument removes the button.
            m_allSocialEngagementsCompleted = true;
            m_messageService.Send(AppMessages.UPDATE_SOCIAL_ENGAGEMENT_BUTTON);
        }
    }

    public bool IsRewardClaimed(SocialEngagements a_reward)
    {
        // Only the three engagements added in InitialiseItems are keys. Any other value throws
        // KeyNotFoundException.
        string rewardID = m_socialRewards[a_reward];
        return m_gameConfigService.GameItemConfig.IsItemOwned(rewardID);
    }

    private void CheckIfFBConnectRewardHasBeenClaimed(params object[] a_data)
    {
        // a_data[0] must be a bool.
        bool firstTime = (bool)a_data[0];
        if(IsRewardClaimed(SocialEngagements.FB_CONNECT) == false)
        {
            if(firstTime == true)
            {
                // Send them the message to give them the social reward
                m_messageService.Send(AppMessages.GIVE_SOCIAL_REWARD, SocialEngagements.FB_CONNECT);
            }
            else
            {
                // Otherwise pop up the messages for FB
                m_messageService.Send(AppMessages.OPEN_SOCIAL_REWARD_POPUP, SocialEngagements.FB_CONNECT);
            }
        }
    }

    private void GiveSocialReward(params object[] a_data)
    {
        SocialEngagements rewardToGive = (SocialEngagements)a_data[0];
        string reward = m_socialRewards[rewardToGive];
        PurchaseItem(reward);
        // Steps back one place because the claimed entry drops out of the list. Example: after
        // showing index 1 the index is 2; a claim sets it to 1, which now points at the entry that
        // followed the claimed one. At 0, before any button was shown, it stays 0.
        if (m_currentSocialEngagementIndex > 0)
        {
            m_currentSocialEngagementIndex--;
        }

        m_messageService.Send(AppMessages.DETERMINE_SOCIAL_ENGAGEMENT_BUTTON);
    }

    // This will pop up the relevant reward on the next application focus. As it cannot tell if the player
    // actually followed the link. Losing focus, as the link opens, shows nothing.
    private void OnApplicationFocus(bool a_hasFocus)
    {        
        if (!a_hasFocus)
        {
            return;
        }

        if (m_rewardForLikeOnFocus && IsRewardClaimed(SocialEngagements.FB_LIKE) == false)
        {
            m_messageService.Send(AppMessages.OPEN_SOCIAL_REWARD_POPUP, SocialEngagements.FB_LIKE);
            // Cleared after showing, so one prepare gives at most one popup. Already-claimed
            // rewards never pop up.
            m_rewardForLikeOnFocus = false;
        }

        if (m_rewardForNewsletterOnFocus && IsRewardClaimed(SocialEngagements.NEWSLETTER) == false)
        {
            m_messageService.Send(AppMessages.OPEN_SOCIAL_REWARD_POPUP, SocialEngagements.NEWSLETTER);
            m_rewardForNewsletterOnFocus = false;
        }                   
    }

    public void PrepareRewardForFBLike()
    {
        // Call this before opening the link; the popup comes on a later focus.
        m_rewardForLikeOnFocus = true;
    }

    public void PrepareRewardForNewsletter()
    {
        m_rewardForNewsletterOnFocus = true;
    }

    // Sets the reward string for each element by getting the item ID from the game config
    private void InitialiseItems()
    {
        m_socialRewards = new Dictionary<SocialEngagements, string>();
        SocialItems socialItems = m_gameConfigService.GameConfig.SocialItems;

        m_socialRewards.Add(SocialEngagements.FB_CONNECT, socialItems.FBConnectReward.m_itemID);
        m_socialRewards.Add(SocialEngagements.FB_LIKE, socialItems.FBLikeReward.m_itemID);
        m_socialRewards.Add(SocialEngagements.NEWSLETTER, socialItems.NewsletterSignUpReward.m_itemID);
    }

    private void PurchaseItem(string a_itemID)
    {
        // Reward items must be GCNonConsumableGameItem, or this cast throws.
        GCNonConsumableGameItem reward = (GCNonConsumableGameItem)m_gameConfigService.GameItemConfig.GetItemData(a_itemID);
        m_gameConfigService.GameItemConfig.PurchaseNonConsumableItem(reward,null, true, true, false);
    }
    #endregion
}
