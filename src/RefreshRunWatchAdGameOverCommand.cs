/*
 * Offers a rewarded ad on the game over screen. In the editor and on iPhone or Android it mutes ad
 * audio and requests a GAME_OVER ad whose callbacks run after end of frame through the message
 * service; elsewhere it goes straight to the completion path. Completion hides the game over
 * panel, restores audio, sets IsRewardedAdWatched, clears the request and changes to work-order
 * selection; failure only restores audio and clears the request.
 */
using System.Collections;

using UnityEngine;

using IxvoVia.Adverts;
using IxvoVia.Adverts.AdvertRequests;

public class RefreshRunWatchAdGameOverCommand : AbstractCommand
{
    private MessageService m_messageService;
    private LocalisationData m_localisationData;
    private GameStateMachine m_gameStateMachine;

    /// <summary>
    /// Execute clears any earlier request before replacing it, and ClearRewardedAdListeners clears
    /// and drops it.
    /// </summary>
    private BeanRewardedAdvertRequest m_beanRewardedAdvertRequest;

    public RefreshRunWatchAdGameOverCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_messageService = a_dependancyContainer.Get<MessageService>();
        m_localisationData = a_dependancyContainer.Get<LocalisationData>();
        m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
    }

    protected override void Execute(object[] a_data)
    {
        // For example, a standalone desktop build skips the ad request and runs
        // OnLootBoxAdComplete at once, so completion happens without an ad.
        if (Application.isEditor || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            m_messageService.Send("AD_AUDIO_ACTIVE", false);

            if(m_beanRewardedAdvertRequest != null)
            {
                m_beanRewardedAdvertRequest.ClearAd();
            }

            m_beanRewardedAdvertRequest = new BeanRewardedAdvertRequest(
                AdvertZones.GAME_OVER, 
                (string)m_localisationData.AdvertLoading, 
                (string)m_localisationData.NoAdvertSorry, 
                (string)m_localisationData.AdvertNotAvailable, 
                m_messageService,
                false, 
                null, 
                OnWatchedAdUnSuccessfully, 
                null, 
                OnWatchedAdSuccessfully, 
                OnWatchedAdUnSuccessfully,
                null,
                true
            );

            AdvertManager.Instance.RequestAdvert(m_beanRewardedAdvertRequest);
        }
        else
        {
            OnLootBoxAdComplete();
        }

        // On the branch without an ad, the completion event has already been logged before this
        // tap event.
        AnalyticsHelper.Instance.LogRewardedAdTapped(AdvertZones.GAME_OVER);
	}

	private void OnAdFail()
	{
		m_messageService.Send("AD_AUDIO_ACTIVE", true);
		ClearRewardedAdListeners();
	}

	private void OnLootBoxAdComplete()
	{
		m_messageService.Send("HIDE_GAME_OVER_PANEL");
		
		m_messageService.Send("AD_AUDIO_ACTIVE", true);

		// PlayRunCommand resets this flag to false when the next run starts.
		AnalyticsHelper.IsRewardedAdWatched = true;

		ClearRewardedAdListeners();
		m_gameStateMachine.ChangeState(GameState.MENU_WORKORDER_SELECT);

		AnalyticsHelper.Instance.LogRewardedAdComplete(AdvertZones.GAME_OVER);
	}

    /// <summary>
    /// Acts on the ad result only after WaitForEndOfFrame, so completion or fail handling runs
    /// outside the ad callback itself.
    /// </summary>
    private IEnumerator WatchedAdFrameDelay(bool success)
    {
        //Just to make sure there is no race conditions with the display of adverts and destruction
        //Stops the app crashing if they are watching more than one ad
        if (m_messageService != null)
        {
            yield return new WaitForEndOfFrame();

            if (success)
            {
                OnLootBoxAdComplete();
            }
            else
            {
                OnAdFail();
            }
        }
    }

    private void OnWatchedAdSuccessfully()
    {
        m_messageService.StartCoroutine(WatchedAdFrameDelay(true));
    }

    private void OnWatchedAdUnSuccessfully()
    {
        m_messageService.StartCoroutine(WatchedAdFrameDelay(false));
    }

	private void ClearRewardedAdListeners()
	{
        if(m_beanRewardedAdvertRequest != null)
        {
            m_beanRewardedAdvertRequest.ClearAd();
            m_beanRewardedAdvertRequest = null;
        }
    }
}
