using System;

/// <summary>
/// Owned count of the TURBO_BOOST booster.
/// </summary>
[Serializable]
public class TurboBoostConsumable : GCConsumableGameItem
{
}
