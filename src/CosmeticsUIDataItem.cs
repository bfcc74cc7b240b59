using UnityEngine;

/// <summary>
/// One cosmetic as the UI shows it. UnlockLevel is the level that gives it as a bonus, 0 if none does.
/// </summary>
public class CosmeticsUIDataItem
{
	public GCGameItemBase GameItem;
	public Sprite Icon;
	public bool IsOwned;
	public bool IsEquipped;
	public int UnlockLevel;
}
