/*
 * Wraps the caller's title, body, callback and ID in a DalmeTorNotification and schedules it
 * through the NotificationManager singleton, after NotificationUtility shifts a fire time outside
 * acceptable hours.
 */
using System;
using IxvoVia.DeepLinking;

public class OrderBoardNotifications
{
    public void StartLocalNotification(string a_title, string a_body, DateTime a_fireDateTime, string a_callbackString, int a_notificationID)
    {
        var newFireTime = NotificationUtility.ChangeFireTimeIfNotInAcceptableHours(a_fireDateTime);

        DalmeTorNotification notification = new DalmeTorNotification
        {
            m_title = a_title,
            m_body = a_body,
            m_fireDateTime = newFireTime,
            m_callbackAction = a_callbackString,
            m_notificationID = a_notificationID
        };

        NotificationManager.Instance.ScheduleNotification(notification);
    }
}
