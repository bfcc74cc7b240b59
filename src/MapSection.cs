using System;

/// <summary>
/// One section of the VIP reward map.
/// </summary>
[Serializable]
public class MapSection
{
}
