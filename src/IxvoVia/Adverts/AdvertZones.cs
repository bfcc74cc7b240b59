namespace IxvoVia.Adverts
{
	/// <summary>
	/// The names of the advert zones (the places in the game that show an advert).
	/// </summary>
	public static class AdvertZones
	{
		public const string ADD_BOOSTER = "ADD_BOOSTER";
		public const string DOUBLE_LOOT = "DOUBLE_LOOT";
		public const string GAME_OVER = "GAME_OVER";
		public const string RUN_REFRESH_REQUEST = "RUN_REFRESH_REQUEST";
		public const string SHOP_LOOT = "SHOP_LOOT";
	}
}
