using System.Collections.Generic;
using IxvoVia.Adverts.AdvertRequests;
using IxvoVia.Adverts.Provider;
using UnityEngine;

namespace IxvoVia.Adverts
{
	/// <summary>
	/// Holds the advert zones and takes the advert requests of the game.
	/// </summary>
	public class AdvertManager : MonoBehaviour
	{
		[SerializeField]
		private string m_unityAdsGameId = "1000001";

		[SerializeField]
		private List<AdvertZoneConfig> m_advertZoneConfigs = new List<AdvertZoneConfig>
		{
			new AdvertZoneConfig(AdvertZones.ADD_BOOSTER, AdvertTypeEnum.REWARDED_VIDEO, AdvertTagEnum.DEFAULT),
			new AdvertZoneConfig(AdvertZones.DOUBLE_LOOT, AdvertTypeEnum.REWARDED_VIDEO, AdvertTagEnum.DEFAULT),
			new AdvertZoneConfig(AdvertZones.GAME_OVER, AdvertTypeEnum.REWARDED_VIDEO, AdvertTagEnum.DEFAULT),
			new AdvertZoneConfig(AdvertZones.RUN_REFRESH_REQUEST, AdvertTypeEnum.REWARDED_VIDEO, AdvertTagEnum.DEFAULT),
			new AdvertZoneConfig(AdvertZones.SHOP_LOOT, AdvertTypeEnum.REWARDED_VIDEO, AdvertTagEnum.DEFAULT)
		};

		private UnityAdsAdvertProvider m_provider;

		public static AdvertManager Instance { get; private set; }

		private void Awake()
		{
			Instance = this;
			m_provider = new UnityAdsAdvertProvider(m_unityAdsGameId);
		}

		/// <summary>
		/// The config of the named zone, or null when there is none.
		/// </summary>
		public AdvertZoneConfig GetAdvertZoneConfig(string a_advertZone)
		{
			return m_advertZoneConfigs.Find(t_config => t_config.m_advertZone == a_advertZone);
		}

		/// <summary>
		/// Asks the provider for an advert for the request: the request is told AdLoaded, or AdLoadFailed.
		/// </summary>
		public void RequestAdvert(AbstractAdvertRequest a_request)
		{
			m_provider.RequestAd(a_request, a_request.AdLoaded, (AdvertEventEnum t_event) =>
			{
				Debug.Log("[AdvertManager] no advert for zone " + a_request.CurrentAdvertZone + ": " + t_event);
				a_request.AdLoadFailed();
			});
		}

		/// <summary>
		/// Shows the advert loaded for the request.
		/// </summary>
		public void ShowAd(AbstractAdvertRequest a_request)
		{
			m_provider.ShowAd(a_request);
		}
	}
}
