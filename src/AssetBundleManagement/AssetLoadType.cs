namespace AssetBundleManagement
{
	/// <summary>
	/// Where an asset bundle group is loaded from.
	/// </summary>
	public enum AssetLoadType
	{
		LOCAL
	}
}
