using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Booster icons, indexed by BoosterType.
/// </summary>
public class BoosterUILibrary : ScriptableObject
{
	[SerializeField]
	private List<Sprite> m_boosterSprites = new List<Sprite>();

	public Sprite GetSpriteByType(BoosterType a_type)
	{
		return this.m_boosterSprites[(int)a_type];
	}
}
