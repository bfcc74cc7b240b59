/*
 * Upgrade, cosmetics, VIP and share tests that set up a player through TransactionManager,
 * GameItemsConfig and GamePlayerService and enter a menu state through GameStateMachine. They then
 * read private UI fields by reflection to check what the panels show. Own buys a non-consumable
 * item, and Enter re-enters a state so its panel refreshes. Tile finds an item's entry in the
 * cosmetics panel's current groups, and WheelOnVehicle reads the vehicle's wheel sprite. AppStore
 * supplies store products, and NativeShare.Shared records what was shared.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DorviRo.AssetPacker;
using StandInHost;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class UpgradeTests
{
	private static GameItemsConfig Items
	{
		get { return ServiceLocator.GetService<GameConfigService>().GameItemConfig; }
	}

	private static T Field<T>(object a_owner, string a_name)
	{
		// Reads a non-public instance field by name through reflection; a wrong name makes
		// GetField return null and the call throw, and a field of another type fails the cast.
		return (T)a_owner.GetType().GetField(a_name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(a_owner);
	}

	private static void Own(string a_itemID)
	{
		// The cast requires the item to be a GCNonConsumableGameItem; any other item throws
		// InvalidCastException.
		Items.PurchaseNonConsumableItem((GCNonConsumableGameItem)Items.GetItemData(a_itemID));
	}

	private static void Enter(GameState a_state)
	{
		Host.Find<GameStateMachine>().ChangeState(a_state);
	}

	private static CosmeticsUIDataItem Tile(string a_itemID)
	{
		foreach (CosmeticsGroupUIDataItem t_group in Host.Find<CosmeticsPanel>().CosmeticUIItems)
		{
			// Groups are searched in order and the first match wins; an item listed in no group
			// gives null, as wheel_epic_2 does.
			CosmeticsUIDataItem t_item = t_group.Items.Find((CosmeticsUIDataItem t_candidate) => t_candidate.GameItem.ItemID == a_itemID);
			if (t_item != null)
			{
				return t_item;
			}
		}
		return null;
	}

	private static string WheelOnVehicle()
	{
		return Field<SpriteRenderer>(Host.Find<VehicleSkinDisplay>(), "m_wheel").sprite.name;
	}

	[Fact]
	public void LevelUpSpendsTheCostsAndGrantsTheFirstLevelUpBoosters()
	{
		TestGame.NewPlayer();
		TransactionManager t_transactions = Host.Find<TransactionManager>();
		// 50 gold and one token of each of the four kinds cover the first level-up here exactly:
		// after the purchase the gold and every token count are 0.
		t_transactions.GiveGold(50);
		t_transactions.GiveEngineUpgradeToken(1);
		t_transactions.GiveHandlingUpgradeToken(1);
		t_transactions.GiveSuspensionUpgradeToken(1);
		t_transactions.GiveGripUpgradeToken(1);
		Enter(GameState.MENU_VEHICLE_UPGRADE);
		UpgradesPanel t_panel = Host.Find<UpgradesPanel>();
		Assert.True(Field<Button>(t_panel, "m_purchaseButton").interactable);
		List<object[]> t_wallet = TestGame.Record(AppMessages.UPDATE_WALLET);

		t_panel.OnPurchasePressed();

		Assert.Equal(2, ServiceLocator.GetService<GamePlayerService>().GetPlayerLevel());
		Assert.Equal(0, Items.GetNumConsumableOwned<GoldConsumable>());
		Assert.Equal(new List<int> { 0, 0, 0, 0 }, Host.Find<UpgradeManager>().GetTokensOwned());
		Assert.NotEmpty(t_wallet);
		// Besides raising the level to 2, the first level-up grants one MonsterMini and one
		// StackFreeze consumable and completes the LEVEL_UP tutorial step. The level text then
		// reads 3, and the button turns off with nothing left to spend.
		Assert.Equal(1, Items.GetNumConsumableOwned<MonsterMiniConsumable>());
		Assert.Equal(1, Items.GetNumConsumableOwned<StackFreezeConsumable>());
		Assert.True(Host.Find<TutorialManager>().IsComplete(TutorialStep.LEVEL_UP));
		Assert.Equal("3", Field<TextMeshProUGUI>(t_panel, "m_levelText").text);
		Assert.False(Field<Button>(t_panel, "m_purchaseButton").interactable);
		// Closing the level-up panel opens VIP, and VIP home returns to the board; the new level
		// survives a restart.
		Host.Find<LevelUpPanel>().OnClosePressed();
		Assert.Equal(GameState.VIP, TestGame.State);
		Host.Find<VipPanelDisplay>().OnHomePressed();
		Assert.Equal(GameState.MENU_WORKORDER_SELECT, TestGame.State);
		Assert.False(Host.Find<VipPanelDisplay>().gameObject.activeSelf);

		TestGame.Restart();
		Assert.Equal(2, ServiceLocator.GetService<GamePlayerService>().GetPlayerLevel());
	}

	[Fact]
	public void LevelUpIsNotAffordableWithoutTheGoldOrEveryToken()
	{
		TestGame.NewPlayer();
		Enter(GameState.MENU_VEHICLE_UPGRADE);
		// The same Button is reused throughout; each Enter refreshes the panel, so its
		// interactable flag is checked after re-entering.
		Button t_purchase = Field<Button>(Host.Find<UpgradesPanel>(), "m_purchaseButton");
		Assert.False(t_purchase.interactable);

		TransactionManager t_transactions = Host.Find<TransactionManager>();
		// 500 gold with three of the four tokens is still not enough: every token kind is
		// required, and adding the grip token alone turns the button on.
		t_transactions.GiveGold(500);
		t_transactions.GiveEngineUpgradeToken(1);
		t_transactions.GiveHandlingUpgradeToken(1);
		t_transactions.GiveSuspensionUpgradeToken(1);
		Enter(GameState.MENU_VEHICLE_UPGRADE);
		Assert.False(t_purchase.interactable);
		Assert.False(Host.Find<UpgradeManager>().IsUpgradeReady());

		t_transactions.GiveGripUpgradeToken(1);
		Enter(GameState.MENU_VEHICLE_UPGRADE);
		Assert.True(t_purchase.interactable);
	}

	[Fact]
	public void CosmeticsScreenShowsOwnedAndLockedCosmeticsAndTheSpinCost()
	{
		TestGame.NewPlayer();
		Own("wheel_common_1");

		Enter(GameState.MENU_VEHICLE_COSMETICS);

		Assert.True(Field<GameObject>(Host.Find<UpgradesCosmeticsPanel>(), "m_cosmeticsScreen").activeSelf);
		List<CosmeticsGroupUIDataItem> t_groups = Host.Find<CosmeticsPanel>().CosmeticUIItems;
		// With wheel_common_1 owned at level 1, the wheel tab lists common, rare and epic groups
		// with four tiles in all, and the loot-box cost text reads 500.
		Assert.Equal(new[] { Rarity.COMMON, Rarity.RARE, Rarity.EPIC }, t_groups.ConvertAll((CosmeticsGroupUIDataItem t_group) => t_group.Rarity));
		Assert.Equal(4, t_groups.Sum((CosmeticsGroupUIDataItem t_group) => t_group.Items.Count));
		Assert.True(Tile("wheel_common_1").IsOwned);
		Assert.False(Tile("wheel_common_2").IsOwned);
		Assert.Null(Tile("wheel_epic_2"));
		Assert.Equal("500", Field<TextMeshProUGUI>(Host.Find<CosmeticsPanel>(), "m_decoratorsLootBoxGemCostText").text);

		// Raising the level to 2 marks wheel_common_2 owned on the next entry, and the trail tab
		// lists no groups.
		ServiceLocator.GetService<GamePlayerService>().SetPlayerLevel(2);
		Enter(GameState.MENU_VEHICLE_COSMETICS);
		Assert.True(Tile("wheel_common_2").IsOwned);

		Host.Find<CosmeticTabs>().OnTabPressed(CosmeticType.TRAIL);
		Assert.Empty(Host.Find<CosmeticsPanel>().CosmeticUIItems);
	}

	[Fact]
	public void EquippedCosmeticReskinsTheVehicleAndStaysAfterARestart()
	{
		TestGame.NewPlayer();
		Own("wheel_rare_1");
		Enter(GameState.MENU_VEHICLE_COSMETICS);
		Assert.Equal("part_wheel_default", WheelOnVehicle());

		// Pressing an owned tile equips it. Pressing wheel_epic_1, never bought, still changes the
		// wheel, yet after a restart the owned rare wheel returns, so only the owned choice is
		// kept.
		Host.Find<CosmeticsPanel>().OnCosmeticItemPressed(Tile("wheel_rare_1"));
		Assert.Equal("part_wheel_rare_1", WheelOnVehicle());

		Host.Find<CosmeticsPanel>().OnCosmeticItemPressed(Tile("wheel_epic_1"));
		Assert.Equal("part_wheel_epic_1", WheelOnVehicle());

		TestGame.Restart();
		Enter(GameState.MENU_VEHICLE_COSMETICS);
		Assert.Equal("part_wheel_rare_1", WheelOnVehicle());
	}

	[Fact]
	public void VehicleAtlasHoldsEveryEquippedPartWithoutOverlap()
	{
		TestGame.NewPlayer();
		Own("wheel_epic_1");
		CosmeticsManager t_cosmetics = Host.Find<CosmeticsManager>();
		t_cosmetics.Equip(Items.GetItemData("wheel_epic_1"));

		// Packing gives six named parts in a 256-pixel atlas, with the wheel part 48 pixels wide.
		t_cosmetics.GenerateVehicleAtlas();

		TextureAsset[] t_parts = t_cosmetics.VehicleAtlas.assets;
		Assert.Equal(new[] { "ARIAL", "CABIN", "SKIN", "TOPPER", "TRAIL", "WHEELS" }, t_parts.Select((TextureAsset t_part) => t_part.name).OrderBy((string t_name) => t_name));
		TextureAsset t_wheel = t_parts.First((TextureAsset t_part) => t_part.name == "WHEELS");
		Assert.Equal(48, t_wheel.width);
		Assert.Equal(256, t_cosmetics.VehicleAtlasSize);
		foreach (TextureAsset t_part in t_parts)
		{
			// Every part must lie inside the atlas: x and y at least 0 and the far edges at most
			// 256.
			Assert.True(t_part.x >= 0 && t_part.y >= 0 && t_part.x + t_part.width <= 256 && t_part.y + t_part.height <= 256);
			foreach (TextureAsset t_other in t_parts)
			{
				// Two rectangles are apart when one ends at or before the other begins on either
				// axis. Shared edges count as apart, so a part at x 0 with width 48 and one at x
				// 48 pass. A part compared with itself is excused by reference equality.
				bool t_apart = t_part.x + t_part.width <= t_other.x || t_other.x + t_other.width <= t_part.x
					|| t_part.y + t_part.height <= t_other.y || t_other.y + t_other.height <= t_part.y;
				Assert.True(t_part == t_other || t_apart);
			}
		}
	}

	[Fact]
	public void LevelUpToTheTopLevelLeavesTheUpgradeScreenWithNothingToBuy()
	{
		TestGame.NewPlayer();
		// From level 5 one purchase reaches level 6, and the button stays off afterwards even
		// though gold and six tokens of each kind were given.
		ServiceLocator.GetService<GamePlayerService>().SetPlayerLevel(5);
		TransactionManager t_transactions = Host.Find<TransactionManager>();
		t_transactions.GiveGold(1600);
		t_transactions.GiveEngineUpgradeToken(6);
		t_transactions.GiveHandlingUpgradeToken(6);
		t_transactions.GiveSuspensionUpgradeToken(6);
		t_transactions.GiveGripUpgradeToken(6);
		Enter(GameState.MENU_VEHICLE_UPGRADE);

		Host.Find<UpgradesPanel>().OnPurchasePressed();

		Assert.Equal(6, ServiceLocator.GetService<GamePlayerService>().GetPlayerLevel());
		Assert.False(Field<Button>(Host.Find<UpgradesPanel>(), "m_purchaseButton").interactable);
	}

	[Fact]
	public void VipMapShowsTheRewardsAndAClaimGrantsItOnce()
	{
		TestGame.NewPlayer();
		ServiceLocator.GetService<GamePlayerService>().SetPlayerLevel(2);
		List<object[]> t_boxes = TestGame.Record(AppMessages.ON_OPEN_LOOT_BOX_PRESSED);
		// A reward claimed before the VIP pass is owned opens no loot box.
		TestGame.Send(AppMessages.REWARD_CLAIMED, new VipRewardUIDataItem.RewardItem { Reward = Items.GetItem<VipRewardNonConsumable>("vip_reward_toolbox") });
		Assert.Empty(t_boxes);
		// The pass is bought with AppStore.Pays set, so the purchase goes through.
		AppStore.AddProduct(new StoreProduct { Id = "vip_pass", Price = 4.99f, PriceString = "4.99", CurrencyCode = "EUR" });
		AppStore.Pays = true;
		Items.PurchaseNonConsumableItem((GCNonConsumableGameItem)Items.GetItemData("vip_pass"));

		TestGame.Send(AppMessages.VIP_STATE, Origin.NONE);

		Assert.Equal(GameState.VIP, TestGame.State);
		VipPanelDisplay t_panel = Host.Find<VipPanelDisplay>();
		Assert.True(t_panel.gameObject.activeSelf);
		Assert.False(Field<GameObject>(t_panel, "m_vipButton").activeSelf);
		// The map lists levels 1 to 3; at player level 2 the level-2 reward is claimable and the
		// level-3 one is not.
		Assert.Equal(new[] { 1, 2, 3 }, t_panel.MapSections.Select((MapSection t_section) => t_section.Level));
		Assert.True(t_panel.MapSections[1].Rewards[0].CanClaim);
		Assert.False(t_panel.MapSections[2].Rewards[0].CanClaim);

		// Four presses, one a repeat and one on the locked level 3, produce exactly one
		// MECHANICS_TOOLBOX loot box from origin VIP, and afterwards the level-2 reward can't be
		// claimed again.
		t_panel.OnClaimPressed(t_panel.MapSections[0].Rewards[0]);
		t_panel.OnClaimPressed(t_panel.MapSections[0].Rewards[0]);
		t_panel.OnClaimPressed(t_panel.MapSections[1].Rewards[0]);
		t_panel.OnClaimPressed(t_panel.MapSections[2].Rewards[0]);

		Assert.Equal(new object[] { LootBoxType.MECHANICS_TOOLBOX, Origin.VIP }, Assert.Single(t_boxes));
		Assert.False(t_panel.MapSections[1].Rewards[0].CanClaim);
		Assert.Equal("depot_gold", Host.Find<VipRewardUIItemBuilder>().GetCurrentDepotImageName());
	}

	[Fact]
	public void VipHomeReturnsToTheBoardWithTheMapHidden()
	{
		TestGame.NewPlayer();
		Host.Find<TopContainer>().OnVipPressed();
		Assert.True(Host.Find<VipPanelDisplay>().gameObject.activeSelf);

		Host.Find<VipPanelDisplay>().OnHomePressed();

		Assert.Equal(GameState.MENU_WORKORDER_SELECT, TestGame.State);
		Assert.False(Host.Find<VipPanelDisplay>().gameObject.activeSelf);
	}

	[Fact]
	public void VipPassPanelShowsThePassWhosePurchaseTheStoreRefuses()
	{
		TestGame.NewPlayer();
		// Pays is not set in this test, so the store refuses the purchase: the pass stays unowned,
		// the shop's purchase is re-enabled once and the pass panel stays open.
		AppStore.AddProduct(new StoreProduct { Id = "vip_pass", Price = 4.99f, PriceString = "4.99", CurrencyCode = "EUR" });
		TestGame.Send(AppMessages.VIP_STATE, Origin.UPGRADES_SCREEN);
		// Without the pass no reward on the map is claimable.
		Assert.False(Host.Find<VipPanelDisplay>().MapSections[0].Rewards[0].CanClaim);
		List<object[]> t_enable = TestGame.Record(AppMessages.ON_SHOP_ENABLE_PURCHASE);

		Host.Find<VipPanelDisplay>().OnVipPressed();
		Assert.Equal(GameState.VIP_PASS, TestGame.State);
		VipPassPanel t_pass = Host.Find<VipPassPanel>();
		Assert.True(t_pass.gameObject.activeSelf);
		Assert.False(Host.Find<VipPanelDisplay>().gameObject.activeSelf);
		// The pass panel shows the store's price string and an earned-rewards count of 1.
		Assert.Equal("4.99", Field<TextMeshProUGUI>(t_pass, "m_costText").text);
		Assert.Equal("1", Field<TextMeshProUGUI>(t_pass, "m_earnedRewardsText").text);

		t_pass.OnPurchasePressed();

		Assert.False(Items.IsItemOwned("vip_pass"));
		Assert.Single(t_enable);
		Assert.Equal(GameState.VIP_PASS, TestGame.State);
	}

	[Fact]
	public void SharePressWritesTheScreenshotAndHandsItToTheShareSheet()
	{
		TestGame.NewPlayer();
		// The screenshot is expected in the save folder under the fixed name from GameConstants.
		string t_path = Path.Combine(TestGame.SaveFolder, GameConstants.SCREENSHOT_FILE_NAME);

		Host.Find<UpgradesCosmeticsPanel>().OnSharePressed();
		// Two simulated seconds let the capture finish before the file and the share are checked.
		Host.Run(2f);

		Assert.True(File.Exists(t_path));
		// The file must start with a fixed four-byte header, and exactly one share must name that
		// path with the image/png type.
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(t_path)[..4]);
		Assert.Equal(t_path, Assert.Single(NativeShare.Shared).FilePath);
		Assert.Equal("image/png", NativeShare.Shared[0].MimeType);
	}
}
