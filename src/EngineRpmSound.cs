using UnityEngine;

/// <summary>
/// Engine sound of the vehicle, handed to the HUD pedals.
/// </summary>
public class EngineRpmSound : MonoBehaviour
{
}
