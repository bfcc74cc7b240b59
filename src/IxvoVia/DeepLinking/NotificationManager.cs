using System.Collections.Generic;
using UnityEngine;

namespace IxvoVia.DeepLinking
{
	/// <summary>
	/// Keeps the scheduled local notifications by ID.
	/// </summary>
	public class NotificationManager : MonoBehaviour
	{
		private Dictionary<int, DalmeTorNotification> m_scheduledNotifications = new Dictionary<int, DalmeTorNotification>();

		public static NotificationManager Instance { get; private set; }

		private void Awake()
		{
			Instance = this;
		}

		/// <summary>
		/// Schedules the notification, replacing any scheduled under the same ID.
		/// </summary>
		public void ScheduleNotification(DalmeTorNotification a_notification)
		{
			m_scheduledNotifications[a_notification.m_notificationID] = a_notification;
			Debug.Log("[NotificationManager] Scheduled notification " + a_notification.m_notificationID + " at " + a_notification.m_fireDateTime + ": " + a_notification.m_title + " - " + a_notification.m_body + " (" + a_notification.m_callbackAction + ")");
		}

		public void CancelNotification(int a_notificationID)
		{
			if (m_scheduledNotifications.Remove(a_notificationID))
			{
				Debug.Log("[NotificationManager] Cancelled notification " + a_notificationID);
			}
		}
	}
}
