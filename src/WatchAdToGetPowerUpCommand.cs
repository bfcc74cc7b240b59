using PriraRen.Skeleton.Unity.MessageService;
using PriraRen.Skeleton.Unity.Dependency;
using PriraRen.Skeleton.Dependency;
using System.Collections;
using IxvoVia.Adverts;
using UnityEngine;
using IxvoVia.Adverts.AdvertRequests;

/// <summary>
/// Command to handle behaviour when the user requests a power up (Watch an Ad).
/// </summary>
public class WatchAdToGetPowerUpCommand : AbstractCommand
{
    //dependencies
    private LocalisationData m_localisationData;
		private CraftableBoosterDataItem m_craftablePowerUpContainer;
    private WatchAdSuccess m_watchedAdSuccessfully;
    private BeanRewardedAdvertRequest m_beanRewardedAdvertRequest;

    public WatchAdToGetPowerUpCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_localisationData = a_dependancyContainer.Get<LocalisationData>();
    }

    /// <summary>
    /// a_data[0] is the callback and a_data[1] is the booster item passed to it on success. Both
    /// are kept in fields until the ad finishes, so calling Execute again before then replaces
    /// them.
    /// </summary>
    protected override void Execute(object[] a_data)
    {
        m_watchedAdSuccessfully = (WatchAdSuccess)a_data[0];
        m_craftablePowerUpContainer = (CraftableBoosterDataItem)a_data[1];

        // This command logs the tap before the ad is requested, so it is logged even on platforms
        // that skip the ad.
        AnalyticsHelper.Instance.LogRewardedAdTapped(AdvertZones.ADD_BOOSTER);
				// Real ads are requested only in the editor and on iOS or Android. Elsewhere the
				// reward is granted at once, through the same frame-delayed path.
				if (Application.isEditor || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            m_messageService.Send("AD_AUDIO_ACTIVE", false);

            // Any previous request is cleared before a new one replaces it.
            if (m_beanRewardedAdvertRequest != null)
            {
                m_beanRewardedAdvertRequest.ClearAd();
            }

						m_beanRewardedAdvertRequest = new BeanRewardedAdvertRequest(
                AdvertZones.ADD_BOOSTER, // Actually apparently directly analogous to AD Placement Ids!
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
						// completed advert grants the power-up.
						AdvertManager.Instance.RequestAdvert(m_beanRewardedAdvertRequest);
        }
        else
        {
            OnWatchedAdSuccessfully();
        }
    }

    private void OnAdFail()
    {
        m_messageService.Send("AD_AUDIO_ACTIVE", true);
        ClearRewardedAdListeners();
    }

    private void OnAdComplete()
    {
        m_messageService.Send("AD_AUDIO_ACTIVE", true);
        // Listeners are cleared before the callback runs. A new request that the callback starts
        // is therefore not cleared here.
        ClearRewardedAdListeners();

        // With no callback the ad still counts as complete and is logged.
        if (m_watchedAdSuccessfully != null)
		    {
		        m_watchedAdSuccessfully(m_craftablePowerUpContainer);
		    }

        AnalyticsHelper.Instance.LogRewardedAdComplete(AdvertZones.ADD_BOOSTER);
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
        if (m_beanRewardedAdvertRequest != null)
        {
            m_beanRewardedAdvertRequest.ClearAd();
            m_beanRewardedAdvertRequest = null;
        }
    }
}
