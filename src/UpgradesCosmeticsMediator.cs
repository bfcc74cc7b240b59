/*
 * Coordinates the vehicle upgrades and cosmetics screen, which holds an upgrades list, a level-up
 * panel, a cosmetics grid and its tabs. Bus messages fill these views, apply the chosen cosmetics
 * and open or close the screen. UI events from the views go back out as bus messages, often
 * together with a local change such as showing the level-up panel or hiding the tutorial tip. The
 * screen's particle effects are switched off while the loot box panel or the level-up panel is
 * open, and back on when they close.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpgradesCosmeticsMediator : MonoBehaviour
{
	[SerializeField]
	private UpgradesCosmeticsPanel m_upgradesCosmeticsPanel;

	[SerializeField]
	private UpgradesPanel m_upgradesPanel;

	[SerializeField]
	private LevelUpPanel m_levelUpPanel;

	[SerializeField]
	private CosmeticsPanel m_cosmeticsPanel;

	[SerializeField]
	private CosmeticTabs m_cosmeticTabs;

	private MessageService m_messageService;
	private GameConfigService m_gameConfigService;
	private ParticleSystem m_particleSystem;

	private void Awake()
	{
		m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
		m_messageService = ServiceLocator.GetService<MessageService>();

		m_messageService.Subscribe("SHOW_VEHICLE_PANEL", ShowPanelHandler);
		m_messageService.Subscribe("HIDE_VEHICLE_PANEL", HidePanelHandler);

		m_messageService.Subscribe("UPDATE_COSMETIC_PANEL", UpdateCosmeticsPanelHandler);
		m_messageService.Subscribe("SET_UPGRADE_SCREEN_UPGRADES_PANEL", SetUpgradesPanelHandler);

		m_messageService.Subscribe("SET_COSMETICS", SetCosmeticsHandler);
		// Preview and applied cosmetics are handled the same way here. VIPMediator and
		// VehicleSkinMediator also subscribe to both messages, so one send updates all three.
		m_messageService.Subscribe("SET_PREVIEW_COSMETICS", SetCosmeticsHandler);

		// The pairing is inverted: opening the loot box panel hides this screen's particles, and
		// closing it shows them again.
		m_messageService.Subscribe("SHOW_LOOT_BOX_PANEL", HideParticleSystems);
		m_messageService.Subscribe("HIDE_LOOT_BOX_PANEL", ShowParticleSystems);
	}

	private void Start()
	{
		HidePanel();
	}

	private void OnEnable()
	{
		//UpgradesPanel
		m_upgradesPanel.PurchaseUpgrade += OnPurchasePressed;

		//LevelUpPanel
		m_levelUpPanel.HideLevelup += OnHideLevelup;
		m_levelUpPanel.ShowLevelup += OnShowLevelup;

		//Cosmetics Panel
		m_cosmeticsPanel.CosmeticItemPressed += OnCosmeticItemPressed;
		m_cosmeticsPanel.TapToUnlockPressed += OnTapToUnlockPressed;
		m_cosmeticTabs.CosmeticTabPressed += OnCosmeticsTabPressed;
		m_upgradesCosmeticsPanel.OpenMechanicToolbox += OnOpenMechanicToolbox;
		m_upgradesCosmeticsPanel.OpenDecoratorsToolbox += OnOpenDecoratorsToolbox;
		m_upgradesCosmeticsPanel.ToggleTip += OnToggleTip;

		m_upgradesCosmeticsPanel.NativeShareAction += OnNativeShareAction;
	}

	private void OnDisable()
	{
		//UpgradesPanel
		m_upgradesPanel.PurchaseUpgrade -= OnPurchasePressed;

		//LevelUpPanel
		m_levelUpPanel.HideLevelup -= OnHideLevelup;
		m_levelUpPanel.ShowLevelup -= OnShowLevelup;

		//Cosmetics Panel
		m_cosmeticsPanel.CosmeticItemPressed -= OnCosmeticItemPressed;
		m_cosmeticsPanel.TapToUnlockPressed -= OnTapToUnlockPressed;
		m_cosmeticTabs.CosmeticTabPressed -= OnCosmeticsTabPressed;
		m_upgradesCosmeticsPanel.OpenMechanicToolbox -= OnOpenMechanicToolbox;
		m_upgradesCosmeticsPanel.OpenDecoratorsToolbox -= OnOpenDecoratorsToolbox;
		m_upgradesCosmeticsPanel.ToggleTip -= OnToggleTip;

		m_upgradesCosmeticsPanel.NativeShareAction -= OnNativeShareAction;
	}

	private void OnDestroy()
	{
		m_messageService.Unsubscribe("SHOW_VEHICLE_PANEL", ShowPanelHandler);
		m_messageService.Unsubscribe("HIDE_VEHICLE_PANEL", HidePanelHandler);
		m_messageService.Unsubscribe("UPDATE_COSMETIC_PANEL", UpdateCosmeticsPanelHandler);
		m_messageService.Unsubscribe("SET_UPGRADE_SCREEN_UPGRADES_PANEL", SetUpgradesPanelHandler);
		m_messageService.Unsubscribe("SET_COSMETICS", SetCosmeticsHandler);
		m_messageService.Unsubscribe("SET_PREVIEW_COSMETICS", SetCosmeticsHandler);
		m_messageService.Unsubscribe("SHOW_LOOT_BOX_PANEL", HideParticleSystems);
		m_messageService.Unsubscribe("HIDE_LOOT_BOX_PANEL", ShowParticleSystems);
	}

	/// <summary>
	/// Undoes the particle hiding done in OnShowLevelup, then sends VIP_STATE tagged with the
	/// upgrades-screen origin. The top container that was hidden on show is not shown again here.
	/// </summary>
	private void OnHideLevelup()
	{
		ShowParticleSystems();
		m_messageService.Send("VIP_STATE", Origin.UPGRADES_SCREEN);
	}

	private void OnShowLevelup()
	{
		HideParticleSystems();
		m_messageService.Send("HIDE_TUTORIAL_TIP");
		m_messageService.Send("HIDE_TOP_CONTAINER");
	}

	private void OnOpenMechanicToolbox()
	{
		m_messageService.Send("ON_OPEN_LOOT_BOX_PRESSED", LootBoxType.MECHANICS_TOOLBOX, Origin.COSMETICS_SCREEN);
	}

	private void OnOpenDecoratorsToolbox()
	{
		m_messageService.Send("ON_OPEN_LOOT_BOX_PRESSED", LootBoxType.DECORATORS_TOOLBOX, Origin.COSMETICS_SCREEN);
	}

	private void OnNativeShareAction()
	{
		m_messageService.Send("ON_NATIVE_SHARE_PRESSED");
	}

	private void OnToggleTip(bool a_isActive)
	{
		m_messageService.Send("SET_LEVEL_UP_TIP_ACTIVE", a_isActive);
	}

	private void OnCosmeticsTabPressed(CosmeticType a_cosmeticType)
	{
		m_messageService.Send("ON_COSMETIC_TAB_PRESSED", a_cosmeticType);
		m_messageService.Send("HIDE_TUTORIAL_TIP");
		m_cosmeticsPanel.CosmeticTabPressed();
	}

	/// <summary>
	/// Only the item's GameItem goes on the bus. The panel shakes locally every time, whatever the
	/// receiver does with the message.
	/// </summary>
	private void OnCosmeticItemPressed(CosmeticsUIDataItem a_cosmeticUIDataItem)
	{
		m_messageService.Send("ON_COSMETIC_ITEM_PRESSED", a_cosmeticUIDataItem.GameItem, Origin.COSMETICS_SCREEN);
		m_upgradesCosmeticsPanel.ShakeOnUpgrade();
	}

	private void OnTapToUnlockPressed(System.Tuple<CosmeticType, Rarity> a_bonusCosmeticTappedOn, string a_itemID)
	{
		m_messageService.Send("ON_TAP_TO_UNLOCK_BONUS_COSMETIC_PRESSED", a_bonusCosmeticTappedOn, a_itemID);
	}

	/// <summary>
	/// The level-up panel is filled with the same item before it is activated, so it opens already
	/// showing that upgrade.
	/// </summary>
	private void OnPurchasePressed(UpgradeUIDataItem a_upgradeDataItem)
	{
		m_messageService.Send("ON_UPGRADE_ITEM_PRESSED", a_upgradeDataItem, Origin.UPGRADES_SCREEN);
		m_levelUpPanel.SetItems(a_upgradeDataItem);
		m_levelUpPanel.gameObject.SetActive(true);
    }

	/// <summary>
	/// Payload order is (CosmeticConfig, SideOfCar). The car is turned to the requested side first,
	/// then all six slots are set, with Arial feeding the topper base and Cabin the interior.
	/// </summary>
	private void SetCosmeticsHandler(params object[] a_data)
	{
		CosmeticConfig cosmeticConfig = (CosmeticConfig)a_data[0];
		SideOfCar sideOfCar = (SideOfCar)a_data[1];

		m_upgradesCosmeticsPanel.SwitchToCorrectCarSide(sideOfCar);

		m_upgradesCosmeticsPanel.SetSkin(cosmeticConfig.Skin);
		m_upgradesCosmeticsPanel.SetTopper(cosmeticConfig.Topper);
		m_upgradesCosmeticsPanel.SetWheel(cosmeticConfig.Wheel);
		m_upgradesCosmeticsPanel.SetTrail(cosmeticConfig.Trail);
		m_upgradesCosmeticsPanel.SetTopperBase(cosmeticConfig.Arial);
		m_upgradesCosmeticsPanel.SetInterior(cosmeticConfig.Cabin);
	}

	private void ShowPanelHandler(params object[] a_data)
	{
		UpgradeCosmeticsScreen screen = (UpgradeCosmeticsScreen)a_data[0];

		m_upgradesCosmeticsPanel.gameObject.SetActive(true);
		m_upgradesCosmeticsPanel.Open(screen);
	}

	/// <summary>
	/// Payload order is (UpgradeUIDataItem, bool), and the bool goes to SetItems to choose whether
	/// item animations reset at once. The same item also supplies the toolbox and paintbox button
	/// sprites.
	/// </summary>
	private void SetUpgradesPanelHandler(params object[] a_data)
	{
		UpgradeUIDataItem uiUpgradeDataItem = (UpgradeUIDataItem)a_data[0];
		bool resetItemAnimationsImmediately = (bool)a_data[1];

		m_upgradesPanel.SetItems(uiUpgradeDataItem, resetItemAnimationsImmediately);

		m_upgradesCosmeticsPanel.SetToolboxButton(uiUpgradeDataItem.ToolboxButtonSprite);
		m_upgradesCosmeticsPanel.SetPaintboxButton(uiUpgradeDataItem.PaintboxButtonSprite);
	}

	/// <summary>
	/// Expects five elements in this order: cosmetic groups, active tab type, localisation data,
	/// decorators loot box open counter, car side. All casts run before any view changes, so a
	/// wrong element throws and leaves the panels untouched.
	/// </summary>
	private void UpdateCosmeticsPanelHandler(params object[] a_data)
	{
		List<CosmeticsGroupUIDataItem> cosmeticData = (List<CosmeticsGroupUIDataItem>)a_data[0];
		CosmeticType cosmeticType = (CosmeticType)a_data[1];
		LocalisationData localisationData = (LocalisationData)a_data[2];
		int decoratorsLootBoxOpenCounterValue = (int)a_data[3];
		SideOfCar sideOfCar = (SideOfCar)a_data[4];

		m_upgradesCosmeticsPanel.SwitchToCorrectCarSide(sideOfCar);

		m_cosmeticsPanel.CosmeticUIItems = cosmeticData;
		m_cosmeticsPanel.LocalisationData = localisationData;
		// The raw open-counter value is what SetDecoratorsLootBoxGemCost receives; turning it into
		// a cost is left to the panel.
		m_cosmeticsPanel.SetDecoratorsLootBoxGemCost(decoratorsLootBoxOpenCounterValue);
		m_cosmeticsPanel.SetItems();

		UINotificationManager.Instance.SaveAndUpdateState(false);
		m_cosmeticTabs.SetActive(cosmeticType);
	}

	private void HidePanelHandler(params object[] a_data)
	{
		HidePanel();
	}

	/// <summary>
	/// Hiding the screen also closes the level-up panel, so that panel is not still open the next
	/// time SHOW_VEHICLE_PANEL activates the screen.
	/// </summary>
	private void HidePanel()
	{
		m_upgradesCosmeticsPanel.gameObject.SetActive(false);
		m_levelUpPanel.gameObject.SetActive(false);
	}

	private void HideParticleSystems(params object[] a_data)
	{
		m_upgradesCosmeticsPanel.ShowParticleSystems(false);
	}

	private void ShowParticleSystems(params object[] a_data)
	{
		m_upgradesCosmeticsPanel.ShowParticleSystems(true);
	}
}
