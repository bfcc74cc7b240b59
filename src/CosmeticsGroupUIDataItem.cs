using System.Collections.Generic;

/// <summary>
/// The cosmetics of one rarity in the cosmetics panel.
/// </summary>
public class CosmeticsGroupUIDataItem
{
	public Rarity Rarity;
	public List<CosmeticsUIDataItem> Items = new List<CosmeticsUIDataItem>();
}
