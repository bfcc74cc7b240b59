using System;
using UnityEngine;

/// <summary>
/// Runs the time-limited delivery challenge. State is kept in the player data and saved, so it
/// survives restarts.
/// </summary>
public class SpecialEventManager : MonoBehaviour
{
    #region Serialize Feilds    
    [SerializeField] private SpecialEventsData m_holidayEventsData = null;
    [SerializeField] private AudioPlayer m_audioPlayer = null;
    #endregion

    #region Private Variables
    private MessageService m_messageService = null;

    private GamePlayerService m_gamePlayerService = null;
    private TimeSpan m_timeLeft;
    private long m_lastTimeRunWasFinished;
    private bool m_canAddBoxes = false;

    private SpecialEvents m_currentSpecialEvent = null;
    #endregion

    #region MonoBehaviour Methods
    private void Awake()
    {
		m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_messageService.Subscribe(AppMessages.SPECIAL_EVENT_WORK_ORDER_CHECKS, CheckValidChallenge);
        m_messageService.Subscribe(AppMessages.SHOW_SPECIAL_EVENT_POPUP, PlayChallengeCompleteSound);    
        // Subscribed by a literal string, not an AppMessages constant.
        m_messageService.Subscribe("CLAIM_SPECIAL_EVENT_PRIZE", ClaimReward);
        m_messageService.Subscribe(AppMessages.UPDATE_TIMERS, UpdateTimersHandler);
    }

    private void OnDestroy()
    {
        m_messageService.Unsubscribe(AppMessages.SPECIAL_EVENT_WORK_ORDER_CHECKS, CheckValidChallenge);
        m_messageService.Unsubscribe(AppMessages.SHOW_SPECIAL_EVENT_POPUP, PlayChallengeCompleteSound);
        m_messageService.Unsubscribe("CLAIM_SPECIAL_EVENT_PRIZE", ClaimReward);
        m_messageService.Unsubscribe(AppMessages.UPDATE_TIMERS, UpdateTimersHandler);
    }

    private void UpdateTimersHandler(params object[] a_data)
    {
        UpdateRemainingChallengeTime();
    }
    #endregion

    #region Check Challenge State

    /// <summary>
    /// Re-arms box counting on every check while a challenge is active. A new challenge is only
    /// considered when none was picked this session and the player is above level 1.
    /// </summary>
    public void CheckValidChallenge(params object[] a_data)
    {
        // If there is a challenge active, update the progress if any more boxes have been added
        if (m_gamePlayerService.Data.ChallengeActive == true)
        {
            UpdateProgressTextAndButton();
            if (m_gamePlayerService.Data.ChallengeCompleted == true && m_gamePlayerService.Data.ChallengeCompletedPopupShown == false)
            {
                m_messageService.Send(AppMessages.SHOW_SPECIAL_EVENT_POPUP, m_gamePlayerService.Data.ChallengeCompleted);
                // Marked and saved right after sending, so the completion popup appears once
                // across sessions.
                m_gamePlayerService.Data.ChallengeCompletedPopupShown = true;
                m_gamePlayerService.Save();
            }
            m_canAddBoxes = true;
        }

        // check if no special event is set yet and if the player is above level 1
        if (m_currentSpecialEvent == null && m_gamePlayerService.GetPlayerLevel() > 1)
        {            
            if (IsWithinValidEventDates() == true)
            {
                InitialiseEventChallenge();
            }
        }
    }

    /// <summary>
    /// Reads m_currentSpecialEvent, so IsWithinValidEventDates must have set it first.
    /// </summary>
    public void InitialiseEventChallenge()
    {
        // Check whether or not current time is greater than the last time the 
        // challenge was completed

        if (DateTime.UtcNow.ToFileTimeUtc() > m_gamePlayerService.Data.EndDateOfMostRecentEvent)
        {
            m_gamePlayerService.Data.ChallengeActive = true;
            m_gamePlayerService.Data.ChallengeCompleted = false;
            m_gamePlayerService.Data.ChallengeCompletedPopupShown = false;
            m_gamePlayerService.Data.ChallengeRewardClaimed = false;
            m_gamePlayerService.Data.ChallengeProgress = 0;
            // Times are stored as UTC file times (100 ns ticks).
            m_gamePlayerService.Data.ChallengeStartTime = DateTime.UtcNow.ToFileTimeUtc();
            m_gamePlayerService.Data.ChallengeEndTime = DateTime.UtcNow.AddDays(m_currentSpecialEvent.ChallengeDurationInDays).ToFileTimeUtc();
            m_gamePlayerService.Data.CurrentSpecialEvent = m_currentSpecialEvent;
            m_canAddBoxes = true;
            // Runs with m_canAddBoxes set, so it publishes 0/N, stamps the run-finish time and
            // saves.
            UpdateChallengeProgress(0);
            SerializeEndDateOfEvent();
            
            // Sends ChallengeCompleted, which is false here, so the completion sound does not
            // play.
            m_messageService.Send(AppMessages.SHOW_SPECIAL_EVENT_POPUP, m_gamePlayerService.Data.ChallengeCompleted);
            LogChallengeAnalytics(AnalyticsHelper.ChallengeState.STARTED);
        }  
    }

    public void BoxesFromRunWereAdded()
    {
        m_canAddBoxes = false;
    }

    public void UpdateChallengeProgress(int a_boxesDelivered)
    {
        // To Prevent adding boxes if a run as already been completed as I was having problems
        // starting a run before the data had been saved.
        bool runCompleted = DateTime.UtcNow.ToFileTime() < m_gamePlayerService.Data.TimeWhichLastRunWasFinished;

        // BoxesFromRunWereAdded clears m_canAddBoxes. CheckValidChallenge or a new challenge sets
        // it again.
        if (runCompleted == true || m_canAddBoxes == false)
            return;

        // If the challenge is active, add more boxes the challenge progress! YAY!
        if (m_gamePlayerService.Data.ChallengeActive == true && m_gamePlayerService.Data.ChallengeCompleted == false)
        {
            m_gamePlayerService.Data.ChallengeProgress += a_boxesDelivered;

            // Player has gotten enough boxes, now set the challenge to complete
            if (m_gamePlayerService.Data.ChallengeProgress >= m_gamePlayerService.Data.CurrentSpecialEvent.ChallengeRequirements)
            {
                // Clamped, so delivering 53 against a requirement of 50 shows 50/50.
                m_gamePlayerService.Data.ChallengeProgress = m_gamePlayerService.Data.CurrentSpecialEvent.ChallengeRequirements;
                m_gamePlayerService.Data.ChallengeCompleted = true;

                LogChallengeAnalytics(AnalyticsHelper.ChallengeState.COMPLETE);
            }
            // This is to prevent the player from being able to add boxes if they have already completed a run and are starting another.
            m_gamePlayerService.Data.TimeWhichLastRunWasFinished = DateTime.UtcNow.ToFileTime();
        }
        UpdateProgressTextAndButton();        
        m_gamePlayerService.Save(); 
    }

    /// <summary>
    /// Needs CurrentSpecialEvent to be non-null.
    /// </summary>
    private void UpdateProgressTextAndButton()
    {
        // Build up string to update the Ui
        string progress = m_gamePlayerService.Data.ChallengeProgress.ToString() + "/" + m_gamePlayerService.Data.CurrentSpecialEvent.ChallengeRequirements;

        // Update Ui on the commerical board
        m_messageService.Send(AppMessages.UPDATE_SPECIAL_EVENT_PROGRESS, progress);
        m_messageService.Send(AppMessages.SET_SPECIAL_EVENT_BUTTON, m_gamePlayerService.Data.ChallengeActive, m_gamePlayerService.Data.ChallengeCompleted);
    }

    public void UpdateRemainingChallengeTime()
    {
        // Only if activated
        if (m_gamePlayerService.Data.ChallengeActive == true)
        {
            m_timeLeft = DateTime.FromFileTimeUtc(m_gamePlayerService.Data.ChallengeEndTime).ToUniversalTime() - DateTime.UtcNow;
            // Once the time has run out the clock shows zero, never a negative time.
            if (m_timeLeft < TimeSpan.Zero)
            {
                m_timeLeft = TimeSpan.Zero;
            }

            // Challenge should only finish is active and the time has ran out; a completed
            // challenge stays until its reward is claimed
            if (m_gamePlayerService.Data.ChallengeActive == true && m_timeLeft <= TimeSpan.Zero && m_gamePlayerService.Data.ChallengeCompleted == false)
            {
                //  Close the commercial board popup as it's still active if the polayer doesn't reopen the pover between challenges
                m_messageService.Send(AppMessages.CLOSE_SPECIAL_EVENT_POPUP_IF_IT_IS_STILL_OPEN);             
                // Logged before EndChallenge, which clears the end time and event that the log
                // reads.
                LogChallengeAnalytics(AnalyticsHelper.ChallengeState.FAILED);
                EndChallenge();
            }

            // Clock for the UI
            string displayTimer = string.Empty;

            // The checks run from largest to smallest unit and later ones overwrite earlier ones.
            // For example, 2 days 3 hours gives "2D 3H 0M", 5 hours gives "5H 12M 7S", 42 minutes
            // gives "42M 5S" and 30 seconds gives "30S".
            if (m_timeLeft.TotalDays > 0)
            {
                displayTimer = string.Format("{0}D {1}H {2}M", m_timeLeft.Days, m_timeLeft.Hours, m_timeLeft.Minutes);
            }
            if (m_timeLeft.TotalDays < 1)
            {
                displayTimer = string.Format("{0}H {1}M {2}S", m_timeLeft.Hours, m_timeLeft.Minutes, m_timeLeft.Seconds);
            }
            if (m_timeLeft.TotalHours < 1)
            {
                displayTimer = string.Format("{0}M {1}S", m_timeLeft.Minutes, m_timeLeft.Seconds);
            }
            if (m_timeLeft.TotalMinutes < 1)
            {
                displayTimer = string.Format("{0}S", m_timeLeft.Seconds);
            }

            // Update UI
            m_messageService.Send(AppMessages.UPDATE_SPECIAL_EVENT_TIMER, displayTimer);
        }
    }

    /// <summary>
    /// Leaves ChallengeCompleted, ChallengeRewardClaimed and EndDateOfMostRecentEvent unchanged, so
    /// the same event does not restart.
    /// </summary>
    public void EndChallenge()
    {
        m_gamePlayerService.Data.ChallengeActive = false;
        m_gamePlayerService.Data.ChallengeStartTime = 0;
        m_gamePlayerService.Data.ChallengeEndTime = 0;
        m_gamePlayerService.Data.ChallengeProgress = 0;
        m_gamePlayerService.Data.CurrentSpecialEvent = null;

        m_messageService.Send(AppMessages.SET_SPECIAL_EVENT_BUTTON, m_gamePlayerService.Data.ChallengeActive, m_gamePlayerService.Data.ChallengeCompleted);
        m_gamePlayerService.Save();
    }

    private void PlayChallengeCompleteSound(params object[] a_data)
    {
        // a_data[0] must be a bool. Every popup message arrives here, but only a completed
        // challenge plays the sound.
        bool challengeCompleted = (bool)a_data[0];
        
        if (challengeCompleted == true)
            m_audioPlayer.Play(0);
    }

    private void ClaimReward(params object[] a_data)
    {
        if (m_gamePlayerService.Data.ChallengeRewardClaimed == false)
        {
            // Read before EndChallenge, which nulls CurrentSpecialEvent.
            string itemID = m_gamePlayerService.Data.CurrentSpecialEvent.RewardItemID;

            GameConfigService gameConfigService = ServiceLocator.GetService <GameConfigService>();
            // The reward item must be a LootBoxConsumable, or this cast throws.
            LootBoxConsumable rewardLootBox = (LootBoxConsumable)gameConfigService.GameItemConfig.GetItemData(itemID);
            
            m_messageService.Send(AppMessages.ON_OPEN_LOOT_BOX_PRESSED, rewardLootBox.Type, Origin.SPECIAL_EVENT_REWARD);

            // Set before EndChallenge so its save stores the claim. A second claim then does
            // nothing.
            m_gamePlayerService.Data.ChallengeRewardClaimed = true;
            
            EndChallenge();
        }
    }
    #endregion
    //This method checks the list of special events to determine whether a currently
    //valid event has replacesSprite as true, 
    //If true this returns true
    //otherwise false
    public bool IsActiveAndReplacesSprites()
    {
        DateTime timeRightNow = DateTime.UtcNow;

        foreach (SpecialEvents specialEvent in m_holidayEventsData.specialEventsList)
        {
            DateTime startDate = Convert.ToDateTime(specialEvent.StartDate);
            long startDateFileTimeUTC = startDate.ToFileTimeUtc();

            DateTime endDate = Convert.ToDateTime(specialEvent.EndDate);
            long endDateFileTimeUTC = endDate.ToFileTimeUtc();

            if (timeRightNow.ToFileTimeUtc() > startDateFileTimeUTC)
            {
                if (timeRightNow.ToFileTimeUtc() < endDateFileTimeUTC)
                {
                    if (specialEvent.ReplacesSprites == true)
                        return true;
                }
            }
        }

        return false;
    }

    #region Helpers
    //This method checks each of the special events defined, checks the start and latest challenge start days against current DateTime.UtcNow
    //Once we determine we are within the time limits for the special event campaign the special event is set and returns true.
    //Otherwise following no matches against current time it returns false.
    private bool IsWithinValidEventDates()
    {
        DateTime timeRightNow = DateTime.UtcNow;

        foreach (SpecialEvents specialEvent in m_holidayEventsData.specialEventsList)
        {
            DateTime startDate = Convert.ToDateTime(specialEvent.StartDate);
            long startDateFileTimeUTC = startDate.ToFileTimeUtc();

            DateTime endDate = Convert.ToDateTime(specialEvent.EndDate);                    
            long endDateFileTimeUTC = endDate.ToFileTimeUtc();

            DateTime latestStartDate = Convert.ToDateTime(specialEvent.LatestChallengeStartDate);                    
            long latestStartDateFileTimeUTC = latestStartDate.ToFileTimeUtc();

            if (timeRightNow.ToFileTimeUtc() > startDateFileTimeUTC)
            {
                // The Latest challenge will be the same day as the EndDate of the event but not including the challenges duration.
                // For example, if the EndDate was 21/12/2018 and the duration was 1 day, Latest Challenge start would be 20/12/2018.
                if (timeRightNow.ToFileTimeUtc() < latestStartDateFileTimeUTC)
                {
                    m_currentSpecialEvent = specialEvent;
                    return true;
                }

            }
        }

        return false;
    }

    private void SerializeEndDateOfEvent()
    {
        DateTime _endDate = Convert.ToDateTime(m_currentSpecialEvent.EndDate);
        long _endDateFileTimeUTC = _endDate.ToFileTimeUtc();

        // InitialiseEventChallenge compares the current time against this value.
        m_gamePlayerService.Data.EndDateOfMostRecentEvent = _endDateFileTimeUTC;
        m_gamePlayerService.Save();
    }

    private void LogChallengeAnalytics(AnalyticsHelper.ChallengeState a_challengeState)
    {
        // Whole seconds, clamped at 0. The boxes still needed equal the requirement minus
        // progress, for example 50 - 20 = 30.
        int timeRemaining = (int) ((DateTime.FromFileTimeUtc(m_gamePlayerService.Data.ChallengeEndTime).ToUniversalTime() - DateTime.UtcNow).TotalSeconds);
        timeRemaining = Mathf.Max(0, timeRemaining);
        int boxesRequired = m_gamePlayerService.Data.CurrentSpecialEvent.ChallengeRequirements - m_gamePlayerService.Data.ChallengeProgress;
        AnalyticsHelper.Instance.LogChallenge(AnalyticsHelper.ChallengeType.XMAS_DELIVERY, a_challengeState, timeRemaining, boxesRequired);
    }
    #endregion
}
