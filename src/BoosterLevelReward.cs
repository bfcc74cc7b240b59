using System;

/// <summary>
/// Level reward that also unlocks a booster slot in the booster machine.
/// </summary>
[Serializable]
public class BoosterLevelReward : AbstractLevelReward
{
	/// <summary>
	/// The booster that this level adds to the booster machine.
	/// </summary>
	public BoosterType BoosterType;
}
