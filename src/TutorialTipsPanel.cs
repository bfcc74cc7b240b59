using UnityEngine;

/// <summary>
/// Tutorial tip view: one tip object per TutorialTip, of which only the shown tip's is active (none for NONE).
/// </summary>
public class TutorialTipsPanel : MonoBehaviour
{
	[SerializeField]
	private GameObject m_orderDeliveryTip;
	[SerializeField]
	private GameObject m_orderSpecialTip;
	[SerializeField]
	private GameObject m_upgradeLevelTip;
	[SerializeField]
	private GameObject m_boosterPurchaseTip;

	public void ShowPanel(TutorialTip a_tip)
	{
		m_orderDeliveryTip.SetActive(a_tip == TutorialTip.ORDER_DELIVERY);
		m_orderSpecialTip.SetActive(a_tip == TutorialTip.ORDER_SPECIAL);
		m_upgradeLevelTip.SetActive(a_tip == TutorialTip.UPGRADE_LEVEL);
		m_boosterPurchaseTip.SetActive(a_tip == TutorialTip.BOOSTER_PURCHASE);
	}
}
