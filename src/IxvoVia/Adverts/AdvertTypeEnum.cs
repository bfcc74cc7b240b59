namespace IxvoVia.Adverts
{
	/// <summary>
	/// The kinds of advert.
	/// </summary>
	public enum AdvertTypeEnum
	{
		INTERSTITIAL,
		REWARDED_VIDEO
	}
}
