/*
 * Schedules a lootbox notification m_invokeInMinutes ahead when the app is paused, but only after
 * startup and every game-manager boot have finished and only if the lootbox timer is not counting.
 * When the app resumes, it cancels that notification. The fixed ID 867 is what lets the cancel on
 * resume find the notification scheduled on pause.
 */
using DalmeTor.StartUp;
using IxvoVia.DeepLinking;
using I2.Loc;
using JetBrains.Annotations;
using UnityEngine;

/// <summary>
/// This class handles the expiration of a lootbox at an exit point.
/// </summary>
public class NotificationExitBehaviour : MonoBehaviour  
  {
    [SerializeField] private LocalizedString m_notificationTitle;
    [SerializeField] private LocalizedString m_notificationBody;
    [SerializeField] private GCManagersBootSequencer m_gcManagersBootSequencer;
    /// <summary>
    /// Minutes from the pause to the notification; with the default 10, a pause at 20:00 schedules
    /// it for 20:10 local time.
    /// </summary>
    [SerializeField] private double m_invokeInMinutes = 10;
    private string m_thisCallbackAction = "rdir=" + GameConstants.OPEN_SHOP_LOOTBOX;
    private int m_thisNotificationID = 867;

  private void OnApplicationPause(bool a_isPauseStatus)
    {
      ApplicationPauseHandler(a_isPauseStatus);
    }

    private void ApplicationPauseHandler(bool a_isPauseStatus)
    { 
      // Unity passes false on resume, so this removes any notification scheduled by an earlier
      // pause.
      if (!a_isPauseStatus)
        {
            CancelNotification();
            return;
	    }

        // A pause that comes before startup has finished schedules nothing.
        if (!GCStartUpManager.Instance.StartupFinished)
        {
            return;
        }

        if (IsLootboxReady())
        {
            CreateExitLocalNotification();
        }
    }

    /// <summary>
    /// Create a local notification that shows up when a lootbox is ready.
    /// </summary>
    public void CreateExitLocalNotification()
    {
      var notification = new DalmeTorNotification
      {
        m_title = m_notificationTitle,
        m_body = m_notificationBody,
        m_callbackAction = m_thisCallbackAction,
        m_fireDateTime = System.DateTime.Now.AddMinutes(m_invokeInMinutes),
        m_notificationID = m_thisNotificationID
      };

      NotificationManager.Instance.ScheduleNotification(notification);
      Debug.Log("Notification - Exit Local Notification Created to Notify in " + m_invokeInMinutes + " minute.");

    }

    private void CancelNotification()
    {
        NotificationManager.Instance.CancelNotification(m_thisNotificationID);
    }

    
    /// <summary>
    /// Returns true only when the boot sequencer reports all completed, the dependency container is
    /// found, and the lootbox timer is not actively counting. Every other case returns false, with
    /// a log entry for the last two.
    /// </summary>
    private bool IsLootboxReady()
    {
        if (!m_gcManagersBootSequencer.AllCompleted)
        {
            return false;
        }
        
        DependencyContainer container = ServiceLocator.GetService<DependencyContainer>();
        if (container == null)
        {
            Debug.LogError("Notification - No access to dependancies. Cannot create local notification");
            return false;
        }

        ShopManager shopManager = container.Get<ShopManager>();
        GameBalanceService balanceService = container.Get<GameBalanceService>();
        GamePlayerService playerService = container.Get<GamePlayerService>();

        LootBoxTimer timer = shopManager.GetLootBoxTimer(balanceService, playerService);
        if (timer.IsActiveCounting())
        {
            Debug.LogWarning("LootBoxTimer is not ready. Local notification won't be created.");
            return false;
        }

        return true;
    }

}
