using UnityEngine;

/// <summary>
/// Names the sprite its object shows (the game's own component, not the animation package's).
/// </summary>
public class SpriteResolver : MonoBehaviour
{
	[SerializeField]
	private string m_targetSpriteName;

	public string TargetSpriteName
	{
		get
		{
			return m_targetSpriteName;
		}
		set
		{
			m_targetSpriteName = value;
		}
	}
}
