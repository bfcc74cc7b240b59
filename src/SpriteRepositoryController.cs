using AssetBundleManagement;
using UnityEngine;

/// <summary>
/// Sprite lookup handed to the UI item builders: an item's icon is the sprite named by its ID.
/// </summary>
public class SpriteRepositoryController
{
	public Sprite GetSprite(string a_spriteName)
	{
		return ServiceLocator.GetService<AssetVendor>().Get<Sprite>(a_spriteName);
	}
}
