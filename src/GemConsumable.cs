using System;

/// <summary>
/// Gems, the premium currency.
/// </summary>
[Serializable]
public class GemConsumable : GCConsumableGameItem
{
}
