/*
 * Editor-creatable asset pairing the shop's item list with a game config manager reference.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "ShopData", menuName = "Data/ShopData")]
public class ShopData : ScriptableObject
{
    public List<ShopDataItem> ShopDataItems;
    public ElveDorGameConfigManager GameConfigManager;
}
