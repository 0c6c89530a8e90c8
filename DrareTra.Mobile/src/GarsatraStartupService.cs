using Tortezo.Mobile;
using static Tortezo.Mobile.Services;
using Ids.phoneandroidios320568;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DrareTra.Mobile
{
    /// <summary>
    /// Customer's implementation of the startup service
    /// You can override the default startup service here, if your application has custom needs
    /// </summary>
    public class GarsatraStartupService : IStartupService
    {
        /// <summary>
        /// Picks the first page on a background thread, with Firebase setup first, then a saved
        /// session, and otherwise login.
        /// </summary>
        public Task NavigateToHome()
        {
            return Task.Run(() =>
            {
                bool GoToLogin = false;
                bool HasGoneToFB = false;

                try
                {
                    // Firebase must be loaded before CurrentFirebase is read.
                    FirebaseBusiness.LoadFirebase();

                    // **************************** FIREBASE CONNECTION **********************************
                    if (FirebaseBusiness.CurrentFirebase == null)
                    {
                        // This flag stops the login fallback from overriding the banner if an
                        // exception comes later.
                        HasGoneToFB = true;
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            TortezoMobile.Navigate(Ids.phoneandroidios320568.BanniereScroll.Id, new VMFirebase(), true);
                        });
                    }
                    else
                    {
                        // Si Utilisateur connecté, check validité du token puis GO accueil

                        // Si utilisateur NON connecté
                        // --> Login

                        if (AccountBusiness.IsLoggedIn())
                        {
                            AccountBusiness.LoadSavedAccessToken();
                            if (!AccountBusiness.LoadUserInfos())
                            {
                                // Failing to load the user infos is treated like being logged out,
                                // because the catch sends the user to login.
                                throw new Exception("Access denied222");
                            }

                            // Bikes are loaded before Home is shown.
                            VMVelos.Instance.LoadVelos();
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                TortezoMobile.Navigate(Ids.phoneandroidios320568.Home.Id, null, true);

                                // The push the app was opened from, as on the login path.
                                await PushNotifications.HandleStartupPushNotificationIfNeeded();
                            });
                        }
                        else
                        {
                            GoToLogin = true;
                        }
                    }
                }
                catch (Exception)
                {
                    GoToLogin = true;
                }

                // GO Login
                if (GoToLogin && !HasGoneToFB)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                            {
                                TortezoMobile.Navigate(TortezoMobile.GetStartupPageId(), Tortezo.Mobile.TortezoSettings.StartupPageSettings.StartupPageContext, true);

                                // Gestion des notifications push 
                                await PushNotifications.HandleStartupPushNotificationIfNeeded();
                            });
                }
            });
        }

        public void PreRenderPages()
        {
            // Optional, if you need to preload contents of some pages
        }

    }
}
