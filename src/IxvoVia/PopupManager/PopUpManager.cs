using System;
using System.Collections.Generic;
using UnityEngine;

namespace IxvoVia.PopupManager
{
	/// <summary>
	/// Keeps the open popups, the highest priority in front, and closes them when one of their buttons is pressed.
	/// </summary>
	public class PopUpManager : MonoBehaviour
	{
		private List<PopUpConfig> m_openPopUps = new List<PopUpConfig>();

		public static PopUpManager Instance { get; private set; }

		/// <summary>
		/// Raised with each popup that closes.
		/// </summary>
		public event Action<PopUpConfig> PopUpClosed;

		/// <summary>
		/// The popup in front, or null when none is open.
		/// </summary>
		public PopUpConfig TopPopUp { get { return m_openPopUps.Count > 0 ? m_openPopUps[0] : null; } }

		private void Awake()
		{
			Instance = this;
		}

		/// <summary>
		/// Opens the popup behind the open ones of the same or higher priority. While popups are open the back key
		/// does nothing: they close only through their buttons.
		/// </summary>
		public void OpenPopUp(PopUpConfig a_config)
		{
			int t_index = m_openPopUps.FindIndex(t_open => t_open.m_priority < a_config.m_priority);
			m_openPopUps.Insert(t_index < 0 ? m_openPopUps.Count : t_index, a_config);
			GCBackButtonMessenger.RegisterListener(OnBackPressed);
			Debug.Log("[PopUpManager] Opened popup " + a_config.m_dressingType + " (" + a_config.m_priority + "): " + a_config.TitleText + " - " + a_config.BodyText);
		}

		/// <summary>
		/// Presses a button of an open popup: the popup closes and the button's action runs.
		/// </summary>
		public void PressButton(PopUpConfig a_config, PopUpButtonConfig a_button)
		{
			ClosePopUp(a_config);
			if (a_button.m_onPressed != null)
			{
				a_button.m_onPressed();
			}
		}

		private void ClosePopUp(PopUpConfig a_config)
		{
			m_openPopUps.Remove(a_config);
			Debug.Log("[PopUpManager] Closed popup " + a_config.m_dressingType);
			if (PopUpClosed != null)
			{
				PopUpClosed(a_config);
			}
		}

		private void OnBackPressed()
		{
			if (m_openPopUps.Count > 0)
			{
				GCBackButtonMessenger.RegisterListener(OnBackPressed);
			}
		}
	}
}
