/*
 * Runs the VIP reward panel and keeps its map and vehicle preview in step with bus data. Reward
 * data builds the panel and map the first time and refreshes them after that, and then the map
 * container is moved to the current level. Claim, VIP and home presses become bus messages, and
 * cosmetic messages reskin the preview vehicle with its trail turned off.
 */
using UnityEngine;

public class VIPMediator : MonoBehaviour
{
	[SerializeField]
	private VipPanelDisplay m_vipPanelDisplay;
	[SerializeField]
	private MapDisplay m_mapDisplay;
	[SerializeField]
	private ContainerMover m_containerMover;
	[SerializeField]
	private VehicleSkinDisplay m_vehicleSkinDisplay;

	private MessageService m_messageService;

	private void Awake()
	{
		m_messageService = ServiceLocator.GetService<MessageService>();
		m_messageService.Subscribe("SET_VIP_REWARD_PANEL_DATA", SetVipRewardPanelData);
		m_messageService.Subscribe("SHOW_VIP_PANEL", ShowVipPanel);
		m_messageService.Subscribe("HIDE_VIP_PANEL", HideVipPanel);
		m_messageService.Subscribe("SET_PREVIEW_COSMETICS", ReplaceSkinHandler);
		m_messageService.Subscribe("SET_COSMETICS", ReplaceSkinHandler);
	}

	private void OnEnable()
	{
		m_vipPanelDisplay.ClaimPressed += ClaimPressed;
		m_vipPanelDisplay.VipPressed += VipPressed;
		m_vipPanelDisplay.HomePressed += HomePressed;
	}

	private void OnDisable()
	{
		m_vipPanelDisplay.ClaimPressed -= ClaimPressed;
		m_vipPanelDisplay.VipPressed -= VipPressed;
		m_vipPanelDisplay.HomePressed -= HomePressed;
	}

	private void OnDestroy()
	{
		m_messageService.Unsubscribe("SET_VIP_REWARD_PANEL_DATA", SetVipRewardPanelData);
		m_messageService.Unsubscribe("SHOW_VIP_PANEL", ShowVipPanel);
		m_messageService.Unsubscribe("HIDE_VIP_PANEL", HideVipPanel);
		m_messageService.Unsubscribe("SET_PREVIEW_COSMETICS", ReplaceSkinHandler);
		m_messageService.Unsubscribe("SET_COSMETICS", ReplaceSkinHandler);
	}

	private void ClaimPressed(VipRewardUIDataItem.RewardItem a_rewardItemData)
	{
		m_messageService.Send("REWARD_CLAIMED", a_rewardItemData);
	}

	private void VipPressed()
	{
		m_messageService.Send("VIP_PASS_STATE", true);
	}

	private void HomePressed()
	{
		// Carries Origin.VIP, unlike the ON_BACK_PRESSED that TopContainerMediator sends with no
		// payload, so the receiver can tell where the back request came from.
		m_messageService.Send("ON_BACK_PRESSED", Origin.VIP);
	}

	private void ShowVipPanel(params object[] a_data)
	{
		// Payload order is (vipOwned, originLevelUp), and both must be boxed bools. The buttons
		// are reordered before the panel is activated, so it never appears in the old order.
		bool vipOwned = (bool)a_data[0];
		bool originLevelUp = (bool)a_data[1];

		ReorderButtons(vipOwned, originLevelUp);

		m_vipPanelDisplay.gameObject.SetActive(true);
	}

	private void ReplaceSkinHandler(params object[] a_data)
	{
		CosmeticConfig cosmeticConfig = (CosmeticConfig)a_data[0];
		m_vehicleSkinDisplay.ReskinVehicle(cosmeticConfig);
		// Unlike VehicleSkinMediator, this passes no render layer and switches the trail off after
		// every reskin.
		m_vehicleSkinDisplay.SetTrailState(false);
	}

	private void HideVipPanel(params object[] a_data)
	{
		m_vipPanelDisplay.gameObject.SetActive(false);
	}

	private void SetVipRewardPanelData(params object[] a_data)
	{
		VipRewardUIDataContainer uiDataContainer = (VipRewardUIDataContainer)a_data[0];

		// An empty MapSections list marks the first call: the display builds its sections and the
		// map is populated against those same sections. Later calls reuse them through Repopulate
		// and leave the map display untouched.
		if (m_vipPanelDisplay.MapSections.Count == 0)
		{
			m_vipPanelDisplay.Populate(uiDataContainer);
			m_mapDisplay.Populate(uiDataContainer, m_vipPanelDisplay.MapSections);
		}
		else
		{
			m_vipPanelDisplay.Repopulate(uiDataContainer, m_vipPanelDisplay.MapSections);
		}
		m_containerMover.PositionContainer(uiDataContainer.CurrentLevel);
	}

	private void ReorderButtons(bool a_vipOwned, bool a_originLevelUp)
	{
		m_vipPanelDisplay.ReorderButtons(a_vipOwned, a_originLevelUp);
	}
}
