namespace AssetBundleManagement
{
	/// <summary>
	/// The asset bundle system's service, registered at boot next to AssetLoader and AssetVendor.
	/// </summary>
	public class AssetService
	{
	}
}
