/// <summary>
/// The cosmetic item in each vehicle slot, applied or previewed (sent with SET_COSMETICS and
/// SET_PREVIEW_COSMETICS). A null slot has nothing in it.
/// </summary>
public class CosmeticConfig
{
	public GCGameItemBase Skin;
	public GCGameItemBase Topper;
	public GCGameItemBase Wheel;
	public GCGameItemBase Trail;
	public GCGameItemBase Arial;
	public GCGameItemBase Cabin;
}
