using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The next vehicle level-up: level, costs, tokens owned (engine, handling, suspension, grip),
/// whether it is affordable, and the toolbox button sprites.
/// </summary>
public class UpgradeUIDataItem
{
	public int UnlockLevel;
	public int GoldCost;
	public int TokenCostPerType;
	public List<int> TokensOwned;
	public bool IsUpgradeReady;
	public Sprite ToolboxButtonSprite;
	public Sprite PaintboxButtonSprite;
}
