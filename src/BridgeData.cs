using System;

/// <summary>
/// A bridge placed on a run.
/// </summary>
[Serializable]
public class BridgeData
{
}
