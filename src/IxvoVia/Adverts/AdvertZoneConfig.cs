using System;

namespace IxvoVia.Adverts
{
	/// <summary>
	/// The settings of one advert zone: which type and tag of advert it shows.
	/// </summary>
	[Serializable]
	public class AdvertZoneConfig
	{
		public string m_advertZone;
		public AdvertTypeEnum m_advertType;
		public AdvertTagEnum m_advertTag;

		public AdvertZoneConfig(string a_advertZone, AdvertTypeEnum a_advertType, AdvertTagEnum a_advertTag)
		{
			m_advertZone = a_advertZone;
			m_advertType = a_advertType;
			m_advertTag = a_advertTag;
		}
	}
}
