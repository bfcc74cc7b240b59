using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tutorial tip view: one tip object per TutorialTip, in the enum's order, of which the shown tip's
/// is active.
/// </summary>
public class TutorialTipsPanel : MonoBehaviour
{
	[SerializeField]
	private List<GameObject> m_tips;

	public void ShowPanel(TutorialTip a_tip)
	{
		for (int i = 0; i < m_tips.Count; i++)
		{
			m_tips[i].SetActive(i == (int)a_tip);
		}
	}
}
