using System;

/// <summary>
/// An entry of ShopData.
/// </summary>
[Serializable]
public class ShopDataItem
{
}
