using System;

/// <summary>
/// Suspension upgrade token.
/// </summary>
[Serializable]
public class TokenSuspensionConsumable : GCConsumableGameItem
{
}
