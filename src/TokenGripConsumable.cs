using System;

/// <summary>
/// Grip upgrade token.
/// </summary>
[Serializable]
public class TokenGripConsumable : GCConsumableGameItem
{
}
