namespace IxvoVia.Adverts.AdvertRequests
{
	/// <summary>
	/// Where an advert request is in its life.
	/// </summary>
	public enum AdvertRequestState
	{
		INIT,
		REQUESTED_AD_READY,
		SHOWING_AD
	}
}
