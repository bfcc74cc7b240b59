/*
 * Shows and hides the tutorial tip panel in response to bus messages. The panel starts hidden from
 * Start, and it is switched on before it is given the tip to show.
 */
using UnityEngine;

public class TutorialTipsMediator : MonoBehaviour
{
	[SerializeField]
	private TutorialTipsPanel m_tutorialTipsPanel;

	private MessageService m_messageService;
	private ShopItemDisplay m_lootBoxShopDisplayItem;
	private LootBoxTimer m_lootBoxTimer;

	private void Awake()
	{
		m_messageService = ServiceLocator.GetService<MessageService>();

		m_messageService.Subscribe("SHOW_TUTORIAL_TIP", ShowPanelHandler);
		m_messageService.Subscribe("HIDE_TUTORIAL_TIP", HidePanelHandler);
	}

	private void Start()
	{
		HidePanel();
	}

	private void OnDestroy()
	{
		m_messageService.Unsubscribe("SHOW_TUTORIAL_TIP", ShowPanelHandler);
		m_messageService.Unsubscribe("HIDE_TUTORIAL_TIP", HidePanelHandler);
	}

	private void ShowPanelHandler(params object[] a_data)
	{
		// The first payload element must be a TutorialTip; any further elements are ignored.
		TutorialTip tutorialTip = (TutorialTip)a_data[0];

		m_tutorialTipsPanel.gameObject.SetActive(true);
		m_tutorialTipsPanel.ShowPanel(tutorialTip);
	}

	private void HidePanelHandler(params object[] a_data)
	{
		HidePanel();
	}

	private void HidePanel()
	{
		m_tutorialTipsPanel.gameObject.SetActive(false);
	}
}
