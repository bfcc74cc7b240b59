using UnityEngine;

/// <summary>
/// Backgrounds of the delivery-success panel.
/// </summary>
public class DeliverysuccessSpriteData : ScriptableObject
{
	public Sprite DeliveryDefaultBackground;
	public Sprite DeliverySpecialBackground;
}
