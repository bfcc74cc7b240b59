using UnityEngine;

namespace IxvoVia.DeepLinking
{
	/// <summary>
	/// Schedules and cancels the game's local notifications on the device, by ID.
	/// </summary>
	public class NotificationManager : MonoBehaviour
	{
		public static NotificationManager Instance { get; private set; }

		private void Awake()
		{
			Instance = this;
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
