using System;

/// <summary>
/// Owned count of the MONSTER_MINI booster.
/// </summary>
[Serializable]
public class MonsterMiniConsumable : GCConsumableGameItem
{
}
