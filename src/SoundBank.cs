using UnityEngine;

/// <summary>
/// A sound asset played through AudioService.
/// </summary>
public class SoundBank : ScriptableObject
{
}
