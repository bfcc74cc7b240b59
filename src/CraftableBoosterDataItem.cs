using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// What the booster machine needs to craft a booster: the button used, the token timer, and the icons and
/// buttons to update.
/// </summary>
public class CraftableBoosterDataItem
{
	public BoosterMachineButtonType BoosterMachineButtonType;
	public BoosterTokenManager BoosterTokenManager;
	public Image UnlockedPowerUpIcon;
	public List<Image> BoosterIcons;
	public Button TokenButton;
	public Button AdButton;
	public Button GemButton;
}
