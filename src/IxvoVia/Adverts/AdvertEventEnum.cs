namespace IxvoVia.Adverts
{
	/// <summary>
	/// Why an advert request failed.
	/// </summary>
	public enum AdvertEventEnum
	{
		NOT_AVAILABLE,
		REQUEST_FAILURE
	}
}
