using System.Collections.Generic;
using System.Threading.Tasks;

namespace Tortezo.Mobile
{
  public interface IPushNotifications
  {
    /// <summary>
    /// Readable and settable here as well as through SetStartupPushNotification; both touch the
    /// startup notification.
    /// </summary>
    PushNotification StartupPushNotification { get; set; }

    /// <summary>
    /// Checks if the application was opened from a push notification.
    /// Application is only opened from a push notification if the user clicks on it.
    /// </summary>
    /// <returns>True if the user opened the app from a push notification, else false</returns>
    Task<bool> HandleStartupPushNotificationIfNeeded();

    /// <summary>
    /// Records a notification the app was opened from, so the startup check can handle it.
    /// </summary>
    void SetStartupPushNotification(PushNotification notification);

    /// <summary>
    /// Called when a user clicks on a push notification.
    /// </summary>
    /// <param name="notification">Push notification object</param>
    /// <returns>True if application has been opened and user navigated to an entity, else false</returns>
    Task<bool> HandlePushNotificationClicked(PushNotification notification);

    /// <summary>
    /// Registers a user for push notifications. This function also takes care that current device is already registered before or not.
    /// </summary>
    /// <param name="aliases"></param>
    void RegisterForPushNotificationsIfNeeded(List<string> aliases = null);

    /// <summary>
    /// Unregisters a user from push notifications
    /// </summary>
    void UnregisterForPushNotificationsAsync();
  }
}
