using System;

/// <summary>
/// Owned count of the STACK_FREEZE booster.
/// </summary>
[Serializable]
public class StackFreezeConsumable : GCConsumableGameItem
{
}
