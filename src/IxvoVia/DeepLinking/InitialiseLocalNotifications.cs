/*
 * At boot, schedules one reminder notification for each NotificationID value, each due that many
 * days from now after NotificationUtility moves the time into acceptable hours. Each body is taken
 * in turn from the result of Randomiser.RandomiseCollection, and the boot is then marked finished.
 */
using System;
using PriraRen.Skeleton;
using I2.Loc;
using UnityEngine;

namespace IxvoVia.DeepLinking
{
  public class InitialiseLocalNotifications : AbstractBootInstance
  {
    [SerializeField] private NotificationManager m_notificationManager;
    [SerializeField] private LocalizedString m_reminderNotificationTitle;
    [SerializeField] private LocalizedString[] m_reminderNotificationBody;

    public override void Init()
    {
      // The shuffled array is read once per NotificationID value, so it needs at least that many
      // entries or bodies[i++] throws.
      LocalizedString[] bodies = Randomiser.RandomiseCollection(m_reminderNotificationBody);

      int i = 0;
      // The enum value is both the day offset and the notification ID, so a value of 3 fires three
      // days out under ID 3.
      foreach(NotificationID id in Enum.GetValues(typeof(NotificationID)))
      {
        DalmeTorNotification notification = new DalmeTorNotification
        {
          m_title = m_reminderNotificationTitle,
          m_body = bodies[i++],
          m_callbackAction = string.Empty,
          m_fireDateTime = NotificationUtility.ChangeFireTimeIfNotInAcceptableHours(DateTime.Now.AddDays((int)id)),
          m_notificationID = (int)id
        };

        m_notificationManager.ScheduleNotification(notification);
      }

      IsBootFinished = true;
    }
  }
}
