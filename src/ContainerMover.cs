using UnityEngine;

/// <summary>
/// Scrolls the VIP map container so the player's current level is in view: the map's sections
/// (the first at level 1) are one section height apart.
/// </summary>
public class ContainerMover : MonoBehaviour
{
	[SerializeField]
	private Transform m_container;
	[SerializeField]
	private float m_sectionHeight = 400f;

	public void PositionContainer(int a_level)
	{
		m_container.localPosition = new Vector3(0f, -(a_level - 1) * m_sectionHeight, 0f);
	}
}
