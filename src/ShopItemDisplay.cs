using UnityEngine;

/// <summary>
/// View of one shop item.
/// </summary>
public class ShopItemDisplay : MonoBehaviour
{
}
