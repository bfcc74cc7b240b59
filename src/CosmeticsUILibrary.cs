using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Art of the cosmetics: each cosmetic's panel icon and vehicle part, and the part each slot shows
/// with nothing equipped.
/// </summary>
public class CosmeticsUILibrary : ScriptableObject
{
	/// <summary>
	/// The art of one cosmetic (ItemID) or of a slot's default part (no ItemID). Width and Height are
	/// the part sprite's size in pixels.
	/// </summary>
	[Serializable]
	public class CosmeticArt
	{
		public string ItemID;
		public CosmeticType Type;
		public Sprite Icon;
		public Sprite Sprite;
		public int Width;
		public int Height;
	}

	public List<CosmeticArt> Cosmetics = new List<CosmeticArt>();
	public List<CosmeticArt> DefaultParts = new List<CosmeticArt>();

	/// <summary>
	/// The art of a_item, or the default part of a_type when the slot is empty.
	/// </summary>
	public CosmeticArt GetArt(CosmeticType a_type, GCGameItemBase a_item)
	{
		if (a_item == null)
		{
			return DefaultParts.Find((CosmeticArt t_art) => t_art.Type == a_type);
		}
		return Cosmetics.Find((CosmeticArt t_art) => t_art.ItemID == a_item.ItemID);
	}
}
