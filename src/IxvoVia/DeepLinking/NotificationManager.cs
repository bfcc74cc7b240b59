using UnityEngine;

namespace IxvoVia.DeepLinking
{
	/// <summary>
	/// Schedules and cancels the game's local notifications on the device, by ID.
	/// </summary>
	public class NotificationManager : MonoBehaviour
	{
		public static NotificationManager Instance { get; private set; }

		/// <summary>
		/// The action of a notification that opened the app is handed to the deep links.
		/// </summary>
		private void Awake()
		{
			Instance = this;
			DeepLinkingManager.SetDeepLink(LocalNotificationDevice.TakeOpenedAction());
		}

		/// <summary>
		/// Replaces any notification scheduled under the same ID.
		/// </summary>
		public void ScheduleNotification(DalmeTorNotification a_notification)
		{
			LocalNotificationDevice.Schedule(a_notification.m_notificationID, a_notification.m_title, a_notification.m_body,
				a_notification.m_callbackAction, a_notification.m_fireDateTime);
		}

		public void CancelNotification(int a_notificationID)
		{
			LocalNotificationDevice.Cancel(a_notificationID);
		}
	}
}
