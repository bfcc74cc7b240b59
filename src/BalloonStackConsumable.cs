using System;

/// <summary>
/// Owned count of the BALLOON_STACK booster.
/// </summary>
[Serializable]
public class BalloonStackConsumable : GCConsumableGameItem
{
}
