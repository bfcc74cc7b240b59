using UnityEngine;

/// <summary>
/// Art used to build the cosmetics panel items.
/// </summary>
public class CosmeticsUILibrary : ScriptableObject
{
}
