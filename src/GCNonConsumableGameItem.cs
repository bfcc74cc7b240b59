using System;

/// <summary>
/// Item owned once (cosmetics, upgrades, tutorial flags, VIP rewards).
/// </summary>
[Serializable]
public class GCNonConsumableGameItem : GCGameItemBase
{
}
