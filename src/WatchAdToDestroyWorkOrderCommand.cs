using PriraRen.Skeleton.Unity.MessageService;
using PriraRen.Skeleton.Unity.Dependency;
using PriraRen.Skeleton.Dependency;
using System.Collections;
using IxvoVia.Adverts;
using UnityEngine;
using IxvoVia.Adverts.AdvertRequests;

/// <summary>
/// Command to handle behaviour when the user requests to finish a timer (Watch an Ad).
/// </summary>
public class WatchAdToDestroyWorkOrderCommand : AbstractCommand
{
    //dependencies
    private LocalisationData m_localisationData;
		private ISlotable m_slot;
    private OrderBoardManager m_orderBoardManager;
    private int m_slotIndex;
    private BeanRewardedAdvertRequest m_beanRewardedAdvertRequest;

    public WatchAdToDestroyWorkOrderCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_localisationData = a_dependancyContainer.Get<LocalisationData>();
        m_orderBoardManager = a_dependancyContainer.Get<OrderBoardManager>();
    }

    /// <summary>
    /// a_data[0] is the order board slot index. The slot is looked up here and kept in a field
    /// until the delayed ad callback reads it.
    /// </summary>
    protected override void Execute(object[] a_data)
    {
        m_slotIndex = (int)a_data[0];
        m_slot = m_orderBoardManager.GetSlotItemByIndex(m_slotIndex);

				// Real ads are requested only in the editor and on iOS or Android. Every other
				// platform grants the reward at once, through the same frame-delayed path.
				if (Application.isEditor || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            // Game audio is muted while the ad plays and is turned back on from the delayed
            // callbacks.
            m_messageService.Send("AD_AUDIO_ACTIVE", false);

            // A request left over from an earlier tap is cleared before it is replaced, so only
            // one request is held at a time.
            if (m_beanRewardedAdvertRequest != null)
            {
                m_beanRewardedAdvertRequest.ClearAd();
            }

						m_beanRewardedAdvertRequest = new BeanRewardedAdvertRequest(
	                AdvertZones.RUN_REFRESH_REQUEST, // Actually apparently directly analogous to AD Placement Ids!
	                m_localisationData.AdvertLoading,
	                m_localisationData.NoAdvertSorry,
	                m_localisationData.AdvertNotAvailable,
	                m_messageService,
	                a_showOnSuccess: false,
	                a_onAdLoadSuccess: null,
	                a_onAdLoadFailure: OnWatchedAdUnSuccessfully,
	                a_onShowAd: null,
	                a_onAdCompleted: OnWatchedAdSuccessfully,
	                a_onAdFailedToComplete: OnWatchedAdUnSuccessfully
	            );
						// A load failure and a failed show both go to the failure path. Only a
						// completed advert finishes the timer.
						AdvertManager.Instance.RequestAdvert(m_beanRewardedAdvertRequest);
        }
        else
        {
            OnWatchedAdSuccessfully();
        }

        // The tap is logged on every call, including on platforms that skip the ad.
        AnalyticsHelper.Instance.LogRewardedAdTapped(AdvertZones.RUN_REFRESH_REQUEST);
    }

    private void OnAdFail()
    {
        m_messageService.Send("AD_AUDIO_ACTIVE", true);
        ClearRewardedAdListeners();
    }

    private void OnAdComplete()
    {
        m_messageService.Send("AD_AUDIO_ACTIVE", true);
        // Only timer slots are finished. For any other slot type the audio is still turned back
        // on, the listeners are still cleared and the completion is still logged.
        if (m_slot is TimerSlotUIDataItem)
        {
            m_messageService.Send("FINISH_ORDER_BOARD_SLOT_TIMER", false, m_slotIndex);
        }

        ClearRewardedAdListeners();
        AnalyticsHelper.Instance.LogRewardedAdComplete(AdvertZones.RUN_REFRESH_REQUEST);
    }

    /// <summary>
    /// Frame delayed watched ad, this gives the unity player enough to tick over into decoupled
    /// Editor (iOS/Android specific) mode so that the persistant ad canvas is disabled before the ad
    /// resume is called.
    /// </summary>
    /// <param name="success"></param>
    /// <returns></returns>
    private IEnumerator WatchedAdFrameDelay(bool success)
    {
        if (m_messageService != null)
        {
            yield return new WaitForEndOfFrame();

            if (success == true)
            {
                OnAdComplete();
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
        // Clearing and then nulling makes any later call a no-op.
        if (m_beanRewardedAdvertRequest != null)
        {
            m_beanRewardedAdvertRequest.ClearAd();
            m_beanRewardedAdvertRequest = null;
        }
    }
}
