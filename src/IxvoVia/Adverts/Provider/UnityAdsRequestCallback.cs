namespace IxvoVia.Adverts.Provider
{
    /// <summary>
    /// A Unity Ads Listener for 'OnPlacementContentReady' and 'OnPlacementContentStateChange'.
    /// This is a callback linking the UnityAdsAdvertProvider to UnityEngine.Monetization.
    /// The idea is that the callback allows us to 'Cache' the advert as it arrives from the server, which allows us to have a MakeAdReady and ShowAd method for Unity Ads.
    ///  Whereas previously, it had just been the ShowAd method with the MakeAdReady being empty.
    /// There is a Dictionary in 'UnityAdsAdvertProvider' which keeps track of the callbacks we are waiting for and matches them back for handling.
    /// This solution works because we have a Structure for handling Unitys Ad logic, something Unity Ads themselves didnt have.
    /// That is a decision from their Architects, which should always be taken with respect and not judgement :)
    /// </summary>
    public class UnityAdsRequestCallback : IMonetizationListener
    {
        /// <summary>
        /// The AbstractAdvertRequest that previously held our requested Advert Type and Tag.
        /// </summary>
        private IxvoVia.Adverts.AdvertRequests.AbstractAdvertRequest m_abstractAdvertRequest = null;
        /// <summary>
        /// The success callback.
        /// </summary>
        private System.Action m_successCallback = null;
        /// <summary>
        /// The fail callback.
        /// </summary>
        private System.Action<AdvertEventEnum> m_failCallback = null;
        /// <summary>
        /// The parent UnityAdsAdvertProvider
        /// </summary>
        private UnityAdsAdvertProvider m_provider = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="a_abstractAdvertRequest">The abstract advert request.</param>
        public UnityAdsRequestCallback(UnityAdsAdvertProvider a_provider, IxvoVia.Adverts.AdvertRequests.AbstractAdvertRequest a_abstractAdvertRequest, System.Action a_successCallback, System.Action<AdvertEventEnum> a_failCallback)
        {
            // One callback object serves one request; the type and tag come from the stored
            // request, not from the placement id in the event.
            m_provider = a_provider;
            m_abstractAdvertRequest = a_abstractAdvertRequest;
            m_successCallback = a_successCallback;
            m_failCallback = a_failCallback;
        }

        /// <summary>
        /// The method invoked after Unity Ads Service has successfully retrieved the ad content from Unity Ads Server.
        /// Currently UnityEngine.Monetization is the only detailed documentation on the process:
        /// https://docs.unity3d.com/Packages/com.unity.monetization@1.2/manual/index.html
        /// It seems that the Ad (the PlacementContent) is cached at this point but will not be ready in the 'IsAdReady'.
        /// Thus we handle that isolation with this callback.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="a_args">The arguments.</param>
        public void OnPlacementContentReady(object sender, UnityEngine.Monetization.PlacementContentReadyEventArgs a_args)
        {
            // The content state is logged because, per the summary above, content can arrive here
            // and still not be ready.
            UnityEngine.Debug.LogFormat("[UnityAdsRequestCallback:IMonetizationListener]:OnPlacementContentReady placementID: {0}. placementContentState: {1}", a_args.placementId, a_args.placementContent.state);
            
            //Clear the cached ad request, this means when we attempt a fetch after a make ad ready, we dont fetch an Ad that isnt ready.
            //Remember that the placementContent is cached later in this method.
            m_provider.ClearCachedAdRequest(m_abstractAdvertRequest.AdvertType, m_abstractAdvertRequest.AdvertTag);
            // The pending request is cleared before the advert is cached, so a lookup never sees
            // both a pending request and a cached advert for the same slot.
            m_provider.CacheAd(a_args.placementContent, m_abstractAdvertRequest);
            
            //Signal the callback if its not null, youve seen the other examples of this, this is just a true/false return.
            if (m_successCallback != null)
            {
                // Success is signalled only after the advert is in the cache, so the callback can
                // fetch it right away.
                m_successCallback.Invoke();
            }
        }

        /// <summary>
        /// The method invoked after Unity Ads PlacementContent state changes.
        /// This will allow us to find out what happens with our advert request from the UnityAdsAdvertProvider.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="a_changeArgs">The change arguments.</param>
        public void OnPlacementContentStateChange(object sender, UnityEngine.Monetization.PlacementContentStateChangeEventArgs a_changeArgs)
        {
            UnityEngine.Debug.LogFormat("[UnityAdsRequestCallback:IMonetizationListener]:OnPlacementContentStateChange placementID: {0}. stateOld: {1}, stateNew: {2}", a_changeArgs.placementId, a_changeArgs.previousState, a_changeArgs.newState);
            
            // Ready and any other state not listed fall through with no action; success is
            // reported only through OnPlacementContentReady.
            switch(a_changeArgs.newState)
            {
                //The SDK has been disabled, previous state may tell us more.
                case UnityEngine.Monetization.PlacementContentState.Disabled:
                    // Unlike the other failure paths, this one does not clear the pending request,
                    // so it stays tracked after the failure.
                    UnityAdsSDKDisabled(a_changeArgs.placementId, a_changeArgs.previousState);
                    break;

                //The ad cannot be found on the server
                case UnityEngine.Monetization.PlacementContentState.NoFill:
                    // NoFill and NotAvailable both report NOT_AVAILABLE to the caller.
                    NoFill(a_changeArgs.placementId, a_changeArgs.previousState);
                    break;

                //The ad is NOT available
                case UnityEngine.Monetization.PlacementContentState.NotAvailable:
                    AdNotAvailable(a_changeArgs.placementId, a_changeArgs.previousState);
                    break;

                //The Basic Waiting state, we just report that we are waiting for an ad.
                case UnityEngine.Monetization.PlacementContentState.Waiting:
                    WaitingForAd(a_changeArgs.placementId, a_changeArgs.previousState);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The ad is NOT available
        /// </summary>
        /// <param name="a_placementId">The Placement Id.</param>
        /// <param name="a_previousState">The Previous State of the Placement</param>
        private void AdNotAvailable(string a_placementId, UnityEngine.Monetization.PlacementContentState a_previousState) 
        {
            UnityEngine.Debug.Log("[UnityAds] [Request Failure - No Ad Available] - PlacementID: " + a_placementId + " previous State: " + a_previousState);
            // A drop from Ready comes after OnPlacementContentReady has already reported success,
            // so it is skipped to avoid a second, contradicting callback.
            if(a_previousState != UnityEngine.Monetization.PlacementContentState.Ready)
            {
                // Clearing before the callback lets the fail handler issue a new request for the
                // same slot without it being overwritten afterwards.
                m_provider.ClearCachedAdRequest(m_abstractAdvertRequest.AdvertType, m_abstractAdvertRequest.AdvertTag);
                //Fail our request, signal the callback if its not null, youve seen the other examples of this, this return is a AdvertEventEnum.
                if (m_failCallback != null)
                {
                    m_failCallback.Invoke(AdvertEventEnum.NOT_AVAILABLE);
                }
            }
        }
        /// <summary>
        /// The ad cannot be found on the server
        /// </summary>
        /// <param name="a_placementId">The Placement Id.</param>
        /// <param name="a_previousState">The Previous State of the Placement</param>
        private void NoFill(string a_placementId, UnityEngine.Monetization.PlacementContentState a_previousState) 
        {
            UnityEngine.Debug.Log("[UnityAds] [Request Failure - NO FILL] - PlacementID: " + a_placementId + " previous State: " + a_previousState);
            // Same guard as AdNotAvailable, so a request that already succeeded is not also
            // failed.
            if(a_previousState != UnityEngine.Monetization.PlacementContentState.Ready)
            {
                // Cleared before the callback, for the same reason as in AdNotAvailable.
                m_provider.ClearCachedAdRequest(m_abstractAdvertRequest.AdvertType, m_abstractAdvertRequest.AdvertTag);
                //Fail our request, signal the callback if its not null, youve seen the other examples of this, this return is a AdvertEventEnum.
                if (m_failCallback != null)
                {
                    m_failCallback.Invoke(AdvertEventEnum.NOT_AVAILABLE);
                }
            }
        }
        /// <summary>
        /// The SDK has been disabled
        /// </summary>
        /// <param name="a_placementId">The Placement Id.</param>
        /// <param name="a_previousState">The Previous State of the Placement</param>
        private void UnityAdsSDKDisabled(string a_placementId, UnityEngine.Monetization.PlacementContentState a_previousState) 
        {
            // Reported regardless of the previous state, even after an earlier success.
            UnityEngine.Debug.Log("[UnityAds] [Request Failure - SDK Diabled] - PlacementID: " + a_placementId + " previous State: " + a_previousState);
            
            //Fail our request, signal the callback if its not null, youve seen the other examples of this, this return is a AdvertEventEnum.
            if (m_failCallback != null)
            {
                // Reported as REQUEST_FAILURE rather than NOT_AVAILABLE, so callers can tell a
                // disabled SDK apart from a missing advert.
                m_failCallback.Invoke(AdvertEventEnum.REQUEST_FAILURE);
            }
        }
        /// <summary>
        /// The Basic Waiting state, we have just told Unity Ads to make this ad, its asynchonous, so we wait :)
        /// </summary>
        /// <param name="a_placementId">The Placement Id.</param>
        /// <param name="a_previousState">The Previous State of the Placement</param>
        private void WaitingForAd(string a_placementId, UnityEngine.Monetization.PlacementContentState a_previousState) 
        {
            // Waiting is only logged; the request stays pending and no callback fires.
            UnityEngine.Debug.Log("[UnityAds] [Request Status - Waiting] - PlacementID: " + a_placementId + " previous State: " + a_previousState);
        }
    }
}
