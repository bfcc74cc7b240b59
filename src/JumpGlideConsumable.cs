using System;

/// <summary>
/// Owned count of the JUMP_GLIDE booster.
/// </summary>
[Serializable]
public class JumpGlideConsumable : GCConsumableGameItem
{
}
