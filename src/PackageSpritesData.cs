using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Package sprites, a list per PackageType (indexed by the type).
/// </summary>
public class PackageSpritesData : ScriptableObject
{
	[Serializable]
	public class PackageSprites
	{
		public List<Sprite> Sprites;
	}

	[SerializeField]
	private List<PackageSprites> m_packageSprites = new List<PackageSprites>();

	/// <summary>
	/// Any one of the type's sprites, picked at random.
	/// </summary>
	public Sprite GetRandomSpriteByType(PackageType a_type)
	{
		List<Sprite> t_sprites = this.m_packageSprites[(int)a_type].Sprites;
		return t_sprites[UnityEngine.Random.Range(0, t_sprites.Count)];
	}
}
