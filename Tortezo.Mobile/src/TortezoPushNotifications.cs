using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static Tortezo.Mobile.Services;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Push notifications through the EPNS service: the device token comes from the registered
    /// IPushNotificationsRegistrer, the registration is kept in push_user.conf, and a tapped
    /// notification's action URI goes to UriHandler.
    /// </summary>
    public class TortezoPushNotifications : IPushNotifications
    {
        /// <summary>
        /// The code gives no EPNS app token anywhere, so the application id is used as the app
        /// token.
        /// </summary>
        protected virtual string AppToken
        {
            get { return TortezoSettings.ApplicationId.ToString(); }
        }

        public PushNotification StartupPushNotification { get; set; }

        public void SetStartupPushNotification(PushNotification notification)
        {
            StartupPushNotification = notification;
        }

        /// <summary>
        /// The startup notification is handled once, then forgotten.
        /// </summary>
        public async Task<bool> HandleStartupPushNotificationIfNeeded()
        {
            var notification = StartupPushNotification;
            StartupPushNotification = null;
            if (notification == null)
            {
                return false;
            }
            return await HandlePushNotificationClicked(notification);
        }

        public async Task<bool> HandlePushNotificationClicked(PushNotification notification)
        {
            Logger.Debug("HandlePushNotificationClicked " + notification);
            var uri = notification.GetActionUri();
            if (uri == null)
            {
                return false;
            }
            return await UriHandler.HandleUriAsync(uri.OriginalString, notification);
        }

        /// <summary>
        /// Subscribes the device, or updates its registration when the token or the aliases
        /// changed. Runs in the background; failures are only logged.
        /// </summary>
        public void RegisterForPushNotificationsIfNeeded(List<string> aliases = null)
        {
            Task.Run(async () =>
            {
                try
                {
                    var registrer = Get<IPushNotificationsRegistrer>();
                    var token = await registrer.GetPushTokenAsync();
                    TortezoSettings.PushSettings.PushToken = token;

                    var user = PushUser.GetCurrentUser();
                    var newAliases = aliases ?? user.Aliases;
                    if (user.IsRegistered && user.UserToken == token && user.Aliases != null && user.Aliases.SequenceEqual(newAliases))
                    {
                        return;
                    }

                    user.UserToken = token;
                    user.Aliases = newAliases;
                    user.DeviceId = registrer.GetDeviceId();
                    user.Language = i18n.GetCurrentLanguage();

                    var client = new EPNSClient(AppToken);
                    if (user.UserId == -1)
                    {
                        var subscribed = await client.SubscribeUserAsync(user);
                        user.UserId = subscribed.UserId;
                    }
                    else
                    {
                        await client.UpdateUserAsync(user);
                    }
                    user.IsRegistered = true;
                    user.Save();
                }
                catch (Exception ex)
                {
                    Logger.Log(ex);
                }
            });
        }

        public void UnregisterForPushNotificationsAsync()
        {
            Task.Run(async () =>
            {
                try
                {
                    Get<IPushNotificationsRegistrer>().UnregisterUser();
                    var user = PushUser.GetCurrentUser();
                    if (user.UserId != -1)
                    {
                        await new EPNSClient(AppToken).UnsubscribeUserAsync(user);
                    }
                    user.IsRegistered = false;
                    user.Save();
                }
                catch (Exception ex)
                {
                    Logger.Log(ex);
                }
            });
        }
    }
}
