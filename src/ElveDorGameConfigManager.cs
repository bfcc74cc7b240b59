using UnityEngine;

/// <summary>
/// Game configuration asset: references to the catalogue items the game code asks for by role.
/// </summary>
public class ElveDorGameConfigManager : ScriptableObject
{
	public GCGameItemReference FirstTimeGameItemBundle;
	public GCGameItemReference Gold;
	public GCGameItemReference Gem;
	public GCGameItemReference TokenEngine;
	public GCGameItemReference TokenGrip;
	public GCGameItemReference TokenSuspension;
	public GCGameItemReference TokenHandling;
	public GCGameItemReference BoosterTokenConsumable;
	public GCGameItemReference RemoveAdsItem;
	public GCGameItemReference LostPackageSlot;
	public GCGameItemReference MonsterMiniConsumable;
	public GCGameItemReference StackFreezeConsumable;
	public GCGameItemReference VipPass;

	public SocialItems SocialItems;
	public TutorialItems TutorialItems;
	public LootTypeItems LootTypeItems;
}
