using System.Collections.Generic;

/// <summary>
/// The cosmetic item in each vehicle slot, applied or previewed (sent with SET_COSMETICS and
/// SET_PREVIEW_COSMETICS). A null slot has nothing in it.
/// </summary>
public class CosmeticConfig
{
	private Dictionary<CosmeticType, GCGameItemBase> m_items = new Dictionary<CosmeticType, GCGameItemBase>();

	public GCGameItemBase this[CosmeticType a_type]
	{
		get
		{
			GCGameItemBase t_item;
			m_items.TryGetValue(a_type, out t_item);
			return t_item;
		}
		set
		{
			m_items[a_type] = value;
		}
	}

	public GCGameItemBase Skin { get { return this[CosmeticType.SKIN]; } }
	public GCGameItemBase Topper { get { return this[CosmeticType.TOPPER]; } }
	public GCGameItemBase Wheel { get { return this[CosmeticType.WHEELS]; } }
	public GCGameItemBase Trail { get { return this[CosmeticType.TRAIL]; } }
	public GCGameItemBase Arial { get { return this[CosmeticType.ARIAL]; } }
	public GCGameItemBase Cabin { get { return this[CosmeticType.CABIN]; } }
}
