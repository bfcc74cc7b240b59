using UnityEngine;

/// <summary>
/// One cosmetic as the UI shows it.
/// </summary>
public class CosmeticsUIDataItem
{
	public GCGameItemBase GameItem;
	public Sprite Icon;
	public bool IsOwned;
}
