using IxvoVia.Adverts.AdvertRequests;
using UnityEngine.Monetization;

namespace IxvoVia.Adverts.Provider
{
	/// <summary>
	/// Gets adverts from Unity Ads and keeps them in a cache until they are shown.
	/// </summary>
	public class UnityAdsAdvertProvider
	{
		private UnityAdsAdCache m_adCache = new UnityAdsAdCache();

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
	}
}
