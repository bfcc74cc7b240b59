using System;

/// <summary>
/// Engine upgrade token.
/// </summary>
[Serializable]
public class TokenEngineConsumable : GCConsumableGameItem
{
}
