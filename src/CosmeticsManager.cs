using System;
using System.Collections.Generic;
using DorviRo.AssetPacker;
using DorviRo.RectanglePacking;
using PriraRen.SaveLoad;
using UnityEngine;

/// <summary>
/// Cosmetic selection, equipping and unlocks, the vehicle atlas and the cosmetics panel data. The
/// equipped cosmetics are saved in their own file.
/// </summary>
public class CosmeticsManager : MonoBehaviour
{
	private const string c_saveFile = "cosmetics";

	private static readonly CosmeticType[] s_slots = { CosmeticType.WHEELS, CosmeticType.SKIN, CosmeticType.TOPPER, CosmeticType.TRAIL, CosmeticType.ARIAL, CosmeticType.CABIN };

	[Serializable]
	private class EquippedCosmetics
	{
		public List<string> m_itemIDs = new List<string>();
	}

	[SerializeField]
	private LevelupRewardData m_levelupRewardData;
	[SerializeField]
	private CosmeticsUILibrary m_cosmeticsUILibrary;
	[SerializeField]
	private int m_atlasSize = 128;
	[SerializeField]
	private int m_atlasPadding = 2;

	private GameItemsConfig m_gameItemConfig;
	private GamePlayerService m_gamePlayerService;
	private EquippedCosmetics m_equipped;

	public CosmeticType SelectedCosmeticType { get; set; } = CosmeticType.WHEELS;

	/// <summary>
	/// Where GenerateVehicleAtlas put each slot's part (named by its CosmeticType) in a square atlas of
	/// VehicleAtlasSize pixels.
	/// </summary>
	public TextureAssets VehicleAtlas { get; private set; }

	public int VehicleAtlasSize { get; private set; }

	private void Awake()
	{
		m_gameItemConfig = ServiceLocator.GetService<GameConfigService>().GameItemConfig;
		m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();
		m_equipped = SaveLoadManager.LoadFile<EquippedCosmetics>(c_saveFile) ?? new EquippedCosmetics();
	}

	/// <summary>
	/// Packs the part sprite of every slot (the equipped cosmetic's, else the slot's default) into one
	/// atlas, doubling its size until all fit.
	/// </summary>
	public void GenerateVehicleAtlas()
	{
		CosmeticConfig t_config = GetCosmeticConfig();
		List<SpriteToPack> t_sprites = new List<SpriteToPack>();
		List<CosmeticsUILibrary.CosmeticArt> t_arts = new List<CosmeticsUILibrary.CosmeticArt>();
		foreach (CosmeticType t_slot in s_slots)
		{
			CosmeticsUILibrary.CosmeticArt t_art = m_cosmeticsUILibrary.GetArt(t_slot, t_config[t_slot]);
			t_arts.Add(t_art);
			t_sprites.Add(new SpriteToPack(t_art.Sprite, t_slot.ToString()));
		}

		RectanglePacker t_packer;
		int t_size = m_atlasSize / 2;
		do
		{
			t_size *= 2;
			t_packer = new RectanglePacker(t_size, t_size, m_atlasPadding);
			for (int i = 0; i < t_arts.Count; i++)
			{
				t_packer.InsertRectangle(t_arts[i].Width, t_arts[i].Height, i);
			}
		}
		while (t_packer.PackRectangles() < t_arts.Count);

		TextureAsset[] t_assets = new TextureAsset[t_arts.Count];
		for (int i = 0; i < t_assets.Length; i++)
		{
			IntegerRectangle t_rectangle = t_packer.GetRectangle(i);
			t_assets[i] = new TextureAsset { x = t_rectangle.x, y = t_rectangle.y, width = t_rectangle.width, height = t_rectangle.height, name = t_sprites[t_rectangle.id].id };
		}
		VehicleAtlas = new TextureAssets(t_assets);
		VehicleAtlasSize = t_size;
	}

	/// <summary>
	/// Grants the bonus cosmetics of the levels the player has reached that are not owned yet.
	/// </summary>
	public void UnlockBonusItems()
	{
		foreach (string t_itemID in m_levelupRewardData.GetBonusItemIDs(m_gamePlayerService.Data.PlayerLevel))
		{
			if (!m_gameItemConfig.IsItemOwned(t_itemID))
			{
				m_gameItemConfig.PurchaseNonConsumableItem((GCNonConsumableGameItem)m_gameItemConfig.GetItemData(t_itemID));
			}
		}
	}

	/// <summary>
	/// The cosmetics of a_type (every type for NONE) in the game, owned or not, grouped by rarity.
	/// </summary>
	public List<CosmeticsGroupUIDataItem> GetCosmeticPanelDataItems(CosmeticType a_type, LocalisationData a_localisationData, CosmeticsUILibrary a_library,
		LevelupRewardData a_levelupRewardData, int a_playerLevel, TapToUnlockData a_tapToUnlockData)
	{
		List<CosmeticsGroupUIDataItem> t_groups = new List<CosmeticsGroupUIDataItem>();
		foreach (GCGameItemBase t_item in m_gameItemConfig.GameItemsDataList)
		{
			ICosmeticItem t_cosmetic = t_item as ICosmeticItem;
			if (t_cosmetic == null || !t_item.IsIncludedInGame || (a_type != CosmeticType.NONE && t_cosmetic.CosmeticType != a_type))
			{
				continue;
			}
			Rarity t_rarity = ((IRarityItem)t_item).Rarity;
			CosmeticsGroupUIDataItem t_group = t_groups.Find((CosmeticsGroupUIDataItem t_candidate) => t_candidate.Rarity == t_rarity);
			if (t_group == null)
			{
				t_group = new CosmeticsGroupUIDataItem { Rarity = t_rarity };
				t_groups.Add(t_group);
			}
			t_group.Items.Add(new CosmeticsUIDataItem
			{
				GameItem = t_item,
				Icon = a_library.GetArt(t_cosmetic.CosmeticType, t_item).Icon,
				IsOwned = m_gameItemConfig.IsItemOwned(t_item.ItemID)
			});
		}
		return t_groups;
	}

	/// <summary>
	/// The trail hangs off the back end of the car; every other part is seen from the front.
	/// </summary>
	public SideOfCar GetWhetherToShowFrontEndOfCar()
	{
		return SelectedCosmeticType == CosmeticType.TRAIL ? SideOfCar.BACK : SideOfCar.FRONT;
	}

	/// <summary>
	/// The equipped cosmetics, with a_preview in its slot when given.
	/// </summary>
	public CosmeticConfig GetCosmeticConfig(GCGameItemBase a_preview = null)
	{
		CosmeticConfig t_config = new CosmeticConfig();
		foreach (string t_itemID in m_equipped.m_itemIDs)
		{
			GCGameItemBase t_item = m_gameItemConfig.GetItemData(t_itemID);
			t_config[((ICosmeticItem)t_item).CosmeticType] = t_item;
		}
		if (a_preview != null)
		{
			t_config[((ICosmeticItem)a_preview).CosmeticType] = a_preview;
		}
		return t_config;
	}

	/// <summary>
	/// Puts a_item in its slot in place of the cosmetic there, and saves.
	/// </summary>
	public void Equip(GCGameItemBase a_item)
	{
		CosmeticType t_type = ((ICosmeticItem)a_item).CosmeticType;
		m_equipped.m_itemIDs.RemoveAll((string t_itemID) => ((ICosmeticItem)m_gameItemConfig.GetItemData(t_itemID)).CosmeticType == t_type);
		m_equipped.m_itemIDs.Add(a_item.ItemID);
		SaveLoadManager.SaveFile(c_saveFile, m_equipped);
	}
}
