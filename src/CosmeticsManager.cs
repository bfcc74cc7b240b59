using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cosmetic selection and unlocks, the vehicle atlas and the cosmetics panel data.
/// </summary>
public class CosmeticsManager : MonoBehaviour
{
	public CosmeticType SelectedCosmeticType { get; private set; }

	public void GenerateVehicleAtlas()
	{
	}

	public void UnlockBonusItems()
	{
	}

	public List<CosmeticsGroupUIDataItem> GetCosmeticPanelDataItems(CosmeticType a_type, LocalisationData a_localisationData, CosmeticsUILibrary a_library,
		LevelupRewardData a_levelupRewardData, int a_playerLevel, TapToUnlockData a_tapToUnlockData)
	{
		return new List<CosmeticsGroupUIDataItem>();
	}

	public SideOfCar GetWhetherToShowFrontEndOfCar()
	{
		return default(SideOfCar);
	}
}
