namespace IxvoVia.Adverts
{
	/// <summary>
	/// The tag of an advert; the cache keeps one advert per type and tag.
	/// </summary>
	public enum AdvertTagEnum
	{
		DEFAULT
	}
}
