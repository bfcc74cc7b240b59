using UnityEngine;

/// <summary>
/// One booster as the UI shows it.
/// </summary>
public class BoosterUIDataItem
{
	public BoosterType Type;
	public Sprite Sprite;
}
