using IxvoVia.DeepLinking;
using I2.Loc;
using JetBrains.Annotations;
using UnityEngine;

/// <summary>
/// Free Loot Notification Script.
/// </summary>
public class FreeLootNotification : MonoBehaviour
{
  [SerializeField] private LocalizedString m_notificationTitle;
  [SerializeField] private LocalizedString m_notificationBody;

  private string m_thisCallbackAction = "rdir=" + GameConstants.OPEN_SHOP_LOOTBOX;
  private int m_thisNotificationID = 912;

  private MessageService m_messageService;

  private void Start()
  {
    m_messageService = ServiceLocator.GetService<MessageService>();
    m_messageService.Subscribe("SET_FREE_LOOT_NOTIFICATION", SetNotification);
  }

  private void OnDestroy()
  {
    m_messageService.Unsubscribe("SET_FREE_LOOT_NOTIFICATION", SetNotification);
  }

  public void SetNotification([NotNull] params object[] a_data)
  {
    // Cancelling first means each call replaces the pending free-loot notification under the fixed
    // ID, and a zero or negative time leaves none scheduled.
    CancelNotification();
    // The first argument must be a boxed int; any other boxed type throws InvalidCastException
    // when unboxed.
    var notificationTime = (int) a_data[0];
    if (notificationTime <= 0)
    {
      return;
    }

    const int minute = 60;
    // Rounded up to whole minutes, so it never fires before the loot is ready: 150 gives 3
    // minutes, and anything from 1 to 60 gives 1.
    int minitueTime = (notificationTime + minute - 1) / minute;
    CreateFreeLootNotification(minitueTime);
  }

  /// <summary>
  /// Create a local notification that shows up when a lootbox is ready.
  /// </summary>
  /// <param name="a_challengeTimeMinutes">time when lootbox is ready in minutes</param>
  public void CreateFreeLootNotification(int a_challengeTimeMinutes)
  {
    var notification = new DalmeTorNotification
    {
      m_title = m_notificationTitle,
      m_body = m_notificationBody,
      m_callbackAction = m_thisCallbackAction,
      m_fireDateTime = System.DateTime.Now.AddMinutes(a_challengeTimeMinutes),
      m_notificationID = m_thisNotificationID
    };

    NotificationManager.Instance.ScheduleNotification(notification);
    Debug.Log("Notification - Free Loot Ready Local Notification Created to Notify in " + a_challengeTimeMinutes + " minute.");

  }

  private void CancelNotification()
  {
    NotificationManager.Instance.CancelNotification(m_thisNotificationID);
  }
}
