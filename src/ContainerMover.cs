using UnityEngine;

/// <summary>
/// Scrolls the VIP map container so the player's current level is in view.
/// </summary>
public class ContainerMover : MonoBehaviour
{
	public void PositionContainer(int a_level)
	{
	}
}
