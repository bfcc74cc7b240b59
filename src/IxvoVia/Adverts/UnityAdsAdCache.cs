namespace IxvoVia.Adverts
{
    using System.Collections.Generic;
    using System;

    /// <summary>
    /// A structure for Caching Unity Ads.
    /// </summary>
    public class UnityAdsAdCache
    {
        /// <summary>
        /// A record of a cached ad, we need to know the ad itself but also the time we cached it.
        /// This allows us to only keep Ads for a given time period before invalidating them.
        /// </summary>
        public class CachedAdData
        {
            /// <summary>
            /// The ad we have cached.
            /// </summary>
            private UnityEngine.Monetization.PlacementContent m_ad;
            /// <summary>
            /// The time that this ad was cached.
            /// </summary>
            private DateTime m_timeCached;

            /// <summary>
            /// The ad we have cached.
            /// </summary>
            public UnityEngine.Monetization.PlacementContent Ad { get { return m_ad; } }
            /// <summary>
            /// The time that this ad was cached.
            /// </summary>
            public DateTime TimeCached { get { return m_timeCached; } }

            /// <summary>
            /// Cache. A structure for a cached UnityAd, we need the ad and the TimeCached.
            /// </summary>
            /// <param name="a_adToCache">A advert to cache.</param>
            public CachedAdData(UnityEngine.Monetization.PlacementContent a_adToCache)
            {
                // The advert is stored as given; a null advert is kept too, and HasAd then reports
                // false for it.
                m_ad = a_adToCache;
                // Local clock time, not UTC, so a clock change inside the five-minute window
                // shifts when the advert counts as expired.
                m_timeCached = DateTime.Now;
            }
        }
        /// <summary>
        /// The dictionary of cached Interstitial Ads.
        /// </summary>
        private Dictionary<AdvertTagEnum, CachedAdData> m_cachedInterstitialAds = null;
        /// <summary>
        /// The dictionary of cached Rewarded Video Ads.
        /// </summary>
        private Dictionary<AdvertTagEnum, CachedAdData> m_cachedRewardedVideoAds = null;
        /// <summary>
        /// The dictionary of cached Interstitial Ads requests, to be used before the ad gets added to the cache..
        /// </summary>
        private Dictionary<AdvertTagEnum, IxvoVia.Adverts.Provider.UnityAdsRequestCallback> m_cachedInterstitialAdRequests = null;
        /// <summary>
        /// The dictionary of cached Rewarded Video Ads requests, to be used before the ad gets added to the cache..
        /// </summary>
        private Dictionary<AdvertTagEnum, IxvoVia.Adverts.Provider.UnityAdsRequestCallback> m_cachedRewardedVideoAdRequests = null;
        /// <summary>
        /// This is a limitation of current UnityAds API - https://unityads.unity3d.com/help/ios/limitations - "Reservation can be kept 5 minutes"
        /// </summary>
        private TimeSpan m_unityAdsReservationWindowDuration = new TimeSpan(0, 5, 0);
        
        /// <summary>
        /// Ctor. Articulates the dictionaries for each type of cached ad.
        /// </summary>
        public UnityAdsAdCache()
        {
            // All four dictionaries are created here so no lookup below has to null-check them.
            m_cachedInterstitialAds = new Dictionary<AdvertTagEnum, CachedAdData>();
            m_cachedRewardedVideoAds = new Dictionary<AdvertTagEnum, CachedAdData>();
            m_cachedInterstitialAdRequests = new Dictionary<AdvertTagEnum, IxvoVia.Adverts.Provider.UnityAdsRequestCallback>();
            m_cachedRewardedVideoAdRequests = new Dictionary<AdvertTagEnum, IxvoVia.Adverts.Provider.UnityAdsRequestCallback>();
        }

        /// <summary>
        /// This method checks to see if the cache has an Ad Request pending
        /// </summary>
        /// <param name="a_type">The Advert Type.</param>
        /// <param name="a_tag">The Advert Tag.</param>
        /// <returns>If an Ad Request exists, TRUE - if not FALSE.</returns>
        public bool HasAdRequest(AdvertTypeEnum a_type, AdvertTagEnum a_tag)
        {
            // ClearCachedAdRequest stores null rather than removing the key, so a cleared request
            // counts as absent here just like a tag that was never requested.
            return (GetAdRequest(a_type, a_tag) != null);
        }

        /// <summary>
        /// This method gets an ad request corresponding to the advert details.
        /// </summary>
        /// <param name="a_type">The Advert Type.</param>
        /// <param name="a_tag">The Advert Tag.</param>
        /// <returns>A Unity Ads Request, or NULL if we dont have one.</returns>
        public IxvoVia.Adverts.Provider.UnityAdsRequestCallback GetAdRequest(AdvertTypeEnum a_type, AdvertTagEnum a_tag)
        {
            // Any advert type other than the two handled cases has no request store, so the answer
            // is always null for it.
            switch (a_type)
            {
                case AdvertTypeEnum.INTERSTITIAL:
                    // The value may be null even when the key exists, because clearing writes null
                    // instead of removing the entry.
                    return (m_cachedInterstitialAdRequests.ContainsKey(a_tag)) ? m_cachedInterstitialAdRequests[a_tag] : null;
                case AdvertTypeEnum.REWARDED_VIDEO:
                    return (m_cachedRewardedVideoAdRequests.ContainsKey(a_tag)) ? m_cachedRewardedVideoAdRequests[a_tag] : null;
                default:
                    break;
            }
            return null;
        }
        /// <summary>
        /// This method Adds an Ad to the cache, to be discarded at a later date or called to show.
        /// </summary>
        /// <param name="a_adRequest">The Unity Ads Request Callback.</param>
        /// <param name="a_type">The Advert Type.</param>
        /// <param name="a_tag">The Advert Tag.</param>
        public void CacheAdRequest(IxvoVia.Adverts.Provider.UnityAdsRequestCallback a_adRequest, AdvertTypeEnum a_type, AdvertTagEnum a_tag)
        {
            // Any advert type other than the two handled cases is silently ignored, so nothing is
            // tracked for it.
            switch (a_type)
            {
                case AdvertTypeEnum.INTERSTITIAL:
                    // Indexer assignment replaces any earlier request for the same tag, so at most
                    // one request is tracked per type and tag.
                    m_cachedInterstitialAdRequests[a_tag] = a_adRequest;
                    break;
                case AdvertTypeEnum.REWARDED_VIDEO:
                    m_cachedRewardedVideoAdRequests[a_tag] = a_adRequest;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// This method will remove an Ad Request from the cache.
        /// This is useful if you know the advert no longer matters, you have either shown it, failed to get it or no reason to have it waiting. 
        /// </summary>
        /// <param name="a_type">The Advert Type.</param>
        /// <param name="a_tag">The Advert Tag.</param>
        public void ClearCachedAdRequest(AdvertTypeEnum a_type, AdvertTagEnum a_tag)
        {
            // Any advert type other than the two handled cases is silently ignored.
            switch (a_type)
            {
                case AdvertTypeEnum.INTERSTITIAL:
                    // Writing null keeps the key present; GetAdRequest treats that the same as no
                    // request, and a missing tag is added rather than throwing.
                    m_cachedInterstitialAdRequests[a_tag] = null;
                    break;
                case AdvertTypeEnum.REWARDED_VIDEO:
                    m_cachedRewardedVideoAdRequests[a_tag] = null;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// This method checks to see if the cache has a matching Advert.
        /// </summary>
        /// <param name="a_type">The Advert Type.</param>
        /// <param name="a_tag">The Advert Tag.</param>
        /// <param name="a_knownShowAdTimeOffset">Optional param, this saves us calculating the difference between the current time and when the given advert was cached.
        /// If a developer already has this information, such as when calling MakeAdReady, and then they also know the time offset.. They can use this to further optimise!
        /// Otherwise it will be calculated when we FetchAd...</param>
        /// <returns>Returns TRUE or FALSE depending on if we can HasAd or not. Per advert tye.</returns>
        public bool HasAd(AdvertTypeEnum a_type, AdvertTagEnum a_tag, TimeSpan? a_knownShowAdTimeOffset = null)
        {
            // Passing false keeps the advert in the cache, so checking never consumes it. An
            // expired advert is still removed during this check.
            UnityEngine.Monetization.PlacementContent foundCachedContent = GetAd(a_type, a_tag, false, a_knownShowAdTimeOffset);
            // An advert can be cached but not yet ready; both conditions must hold for HasAd to
            // return true.
            return (foundCachedContent != null && foundCachedContent.ready);
        }
        /// <summary>
        /// This method looks through cached ads to see if it can find one pertaining to the advert details.
        /// </summary>
        /// <param name="a_type">The Advert Type.</param>
        /// <param name="a_tag">The Advert Tag.</param>
        /// <param name="a_removeFromCacheIfFound">Optional param, this allows the cache record to be removed immediately. Otherwise, the data remains in the cache until destroyed for age.</param>
        /// <param name="a_knownShowAdTimeOffset">Optional param, this saves us calculating the difference between the current time and when the given advert was cached.
        /// If a developer already has this information, such as when calling MakeAdReady, and then they also know the time offset.. They can use this to further optimise!
        /// Otherwise it will be calculated when we FetchAd...</param>
        /// <returns>A Cached Placemenet Content.</returns>
        public UnityEngine.Monetization.PlacementContent GetAd(AdvertTypeEnum a_type, AdvertTagEnum a_tag, bool a_removeFromCacheIfFound = true, TimeSpan? a_knownShowAdTimeOffset = null)
        {
            // Stays null for an unknown type, a missing tag or an expired advert.
            UnityEngine.Monetization.PlacementContent foundCachedContent = null;
            switch (a_type)
            {
                case AdvertTypeEnum.INTERSTITIAL:
                    // The dictionary is passed by ref, but TryGetCachedAd only removes entries and
                    // never replaces the dictionary itself.
                    foundCachedContent = TryGetCachedAd(ref m_cachedInterstitialAds, a_tag, a_removeFromCacheIfFound, a_knownShowAdTimeOffset);
                    break;
                case AdvertTypeEnum.REWARDED_VIDEO:
                    foundCachedContent = TryGetCachedAd(ref m_cachedRewardedVideoAds, a_tag, a_removeFromCacheIfFound, a_knownShowAdTimeOffset);
                    break;
                default:
                    break;
            }
            return foundCachedContent;
        }

        /// <summary>
        /// This methods adds a given advert to the cache.
        /// </summary>
        /// <param name="a_ad">The Advert to add.</param>
        /// <param name="a_type">The Advert Type.</param>
        /// <param name="a_tag">The Advert Tag.</param>
        public void CacheAd(UnityEngine.Monetization.PlacementContent a_ad, AdvertTypeEnum a_type, AdvertTagEnum a_tag)
        {
            // Any advert type other than the two handled cases is dropped without being cached.
            switch (a_type)
            {
                //Store the ad we have cached to the cache dictionary, limited to 1 per type per advert tag.
                case AdvertTypeEnum.INTERSTITIAL:
                    // A fresh record restarts the five-minute window, even when the same advert is
                    // cached again.
                    m_cachedInterstitialAds[a_tag] = new CachedAdData(a_ad);
                    break;
                case AdvertTypeEnum.REWARDED_VIDEO:
                    m_cachedRewardedVideoAds[a_tag] = new CachedAdData(a_ad);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        ///  This methods returns an Ad from a given cache dictionary if it is valid.
        /// </summary>
        /// <param name="a_adDictionary">The Cached Ad dictionary, belonging to the advert type.</param>
        /// <param name="a_tag">The Advert Tag.</param>
        /// <param name="a_removeFromCacheIfFound">Optional param, this allows the cache record to be removed immediately. Otherwise, the data remains in the cache until destroyed for age.</param>
        /// <param name="a_knownShowAdTimeOffset">Optional param, this saves us calculating the difference between the current time and when the given advert was cached.
        /// If a developer already has this information, such as when calling MakeAdReady, and then they also know the time offset.. They can use this to further optimise!
        /// Otherwise it will be calculated when we FetchAd...</param>
        /// <returns>A Cached Placemenet Content.</returns>
        private UnityEngine.Monetization.PlacementContent TryGetCachedAd(ref Dictionary<AdvertTagEnum, CachedAdData> a_adDictionary, AdvertTagEnum a_tag, bool a_removeFromCacheIfFound, TimeSpan? a_knownShowAdTimeOffset)
        {
            // Returned as null when the tag is absent or the advert has expired.
            UnityEngine.Monetization.PlacementContent foundCachedContent = null;
            if (a_adDictionary.ContainsKey(a_tag))
            {
                //We also need the key to be cached at the appropriate time
                DateTime rightNow = DateTime.Now;
                // The offset moves the reference time forward, so the advert must still be valid
                // at that later moment. For example, an advert cached 4 minutes ago checked with a
                // 2-minute offset gives a span of 6 minutes, which is over 5, so it is treated as
                // expired now.
                if (a_knownShowAdTimeOffset != null)
                {
                    // A negative offset would move the time back and extend validity; nothing here
                    // rejects it.
                    rightNow = rightNow.Add((TimeSpan)a_knownShowAdTimeOffset);
                }
                // A span of exactly five minutes is still valid, because the test below is
                // strictly greater than.
                TimeSpan span = rightNow - a_adDictionary[a_tag].TimeCached;
                //Compare the cache time difference and the reservation window duration to see if this ad has gone out of life.
                if (span > m_unityAdsReservationWindowDuration)
                {
                    //Hasve to remove the cached Ad because its not valid anymore..
                    a_adDictionary.Remove(a_tag);
                }
                else
                {
                    //This ad is cached correctly.. And is within parameters to be valid.
                    foundCachedContent = a_adDictionary[a_tag].Ad;

                    // Removal happens after the advert is read, so the returned reference stays
                    // usable once the entry is gone.
                    if(a_removeFromCacheIfFound)
                    {
                        //Lets remove this ad from the cache, assumption is we want it!
                        a_adDictionary.Remove(a_tag);
                    }
                }
            }
            // Expiry is only enforced lazily, on lookup; expired adverts that are never looked up
            // stay in memory.
            return foundCachedContent;
        }
    }
}
