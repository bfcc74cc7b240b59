using System;

/// <summary>
/// Token spent in the booster machine.
/// </summary>
[Serializable]
public class BoosterTokenConsumable : GCConsumableGameItem
{
}
