using System;
using System.Collections.Generic;
using IxvoVia.Adverts.AdvertRequests;
using UnityEngine.Monetization;

namespace IxvoVia.Adverts.Provider
{
	/// <summary>
	/// Gets adverts from Unity Ads and keeps them in a cache until they are shown. The placement id of a request is
	/// its advert zone.
	/// </summary>
	public class UnityAdsAdvertProvider
	{
		private UnityAdsAdCache m_adCache = new UnityAdsAdCache();

		/// <summary>
		/// The last request made for each placement id; the cache holds its callback until the placement answers.
		/// </summary>
		private Dictionary<string, AbstractAdvertRequest> m_placementRequests = new Dictionary<string, AbstractAdvertRequest>();

		public UnityAdsAdvertProvider(string a_gameId)
		{
			Monetization.onPlacementContentReady += OnPlacementContentReady;
			Monetization.onPlacementContentStateChange += OnPlacementContentStateChange;
			Monetization.Initialize(a_gameId, false);
		}

		/// <summary>
		/// A cached advert of the request's type and tag answers at once. Otherwise the request waits in the cache
		/// for its placement, whose callback is told the placement's present content: ready, waiting or failed.
		/// </summary>
		public void RequestAd(AbstractAdvertRequest a_request, Action a_onSuccess, Action<AdvertEventEnum> a_onFail)
		{
			if (m_adCache.HasAd(a_request.AdvertType, a_request.AdvertTag))
			{
				a_onSuccess();
				return;
			}

			string t_placementId = a_request.CurrentAdvertZone;
			UnityAdsRequestCallback t_callback = new UnityAdsRequestCallback(this, a_request, a_onSuccess, a_onFail);
			m_adCache.CacheAdRequest(t_callback, a_request.AdvertType, a_request.AdvertTag);
			m_placementRequests[t_placementId] = a_request;

			PlacementContent t_content = Monetization.GetPlacementContent(t_placementId);
			if (Monetization.IsReady(t_placementId))
			{
				t_callback.OnPlacementContentReady(this, new PlacementContentReadyEventArgs(t_placementId, t_content));
			}
			else
			{
				t_callback.OnPlacementContentStateChange(this, new PlacementContentStateChangeEventArgs(t_placementId, t_content, t_content.state, t_content.state));
			}
		}

		/// <summary>
		/// Shows the cached advert of the request: AdStarted, then AdCompleted when it is watched to the end or
		/// AdFailedToComplete when it is skipped, fails or has expired, then AdFinished.
		/// </summary>
		public void ShowAd(AbstractAdvertRequest a_request)
		{
			ShowAdPlacementContent t_ad = m_adCache.GetAd(a_request.AdvertType, a_request.AdvertTag) as ShowAdPlacementContent;
			if (t_ad == null)
			{
				a_request.AdFailedToComplete();
				return;
			}

			a_request.AdStarted();
			t_ad.Show((ShowResult t_result) =>
			{
				if (t_result == ShowResult.Finished)
				{
					a_request.AdCompleted();
				}
				else
				{
					a_request.AdFailedToComplete();
				}
				a_request.AdFinished();
			});
		}

		/// <summary>
		/// Forgets the pending request for the advert type and tag.
		/// </summary>
		public void ClearCachedAdRequest(AdvertTypeEnum a_type, AdvertTagEnum a_tag)
		{
			m_adCache.ClearCachedAdRequest(a_type, a_tag);
		}

		/// <summary>
		/// Keeps the advert under the request's type and tag.
		/// </summary>
		public void CacheAd(PlacementContent a_ad, AbstractAdvertRequest a_request)
		{
			m_adCache.CacheAd(a_ad, a_request.AdvertType, a_request.AdvertTag);
		}

		private void OnPlacementContentReady(object a_sender, PlacementContentReadyEventArgs a_args)
		{
			UnityAdsRequestCallback t_callback = GetWaitingCallback(a_args.placementId);
			if (t_callback != null)
			{
				t_callback.OnPlacementContentReady(a_sender, a_args);
			}
		}

		private void OnPlacementContentStateChange(object a_sender, PlacementContentStateChangeEventArgs a_args)
		{
			UnityAdsRequestCallback t_callback = GetWaitingCallback(a_args.placementId);
			if (t_callback != null)
			{
				t_callback.OnPlacementContentStateChange(a_sender, a_args);
			}
		}

		/// <summary>
		/// The callback still waiting in the cache for the type and tag of the placement's request, or null.
		/// </summary>
		private UnityAdsRequestCallback GetWaitingCallback(string a_placementId)
		{
			AbstractAdvertRequest t_request;
			if (!m_placementRequests.TryGetValue(a_placementId, out t_request))
			{
				return null;
			}
			return m_adCache.GetAdRequest(t_request.AdvertType, t_request.AdvertTag);
		}
	}
}
