using System;

/// <summary>
/// Handling upgrade token.
/// </summary>
[Serializable]
public class TokenHandlingConsumable : GCConsumableGameItem
{
}
