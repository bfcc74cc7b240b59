using System;

/// <summary>
/// Coins, the soft currency.
/// </summary>
[Serializable]
public class GoldConsumable : GCConsumableGameItem
{
}
