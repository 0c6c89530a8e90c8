/*
 * Wraps framework navigation with a location-permission check. Before opening a page listed as
 * needing location, it asks for permission and navigates only if permission is granted; otherwise
 * it shows a platform-specific alert. Pages in neither list navigate straight away.
 */
using Tortezo.Mobile;
using static Tortezo.Mobile.Services;
using Ids.phoneandroidios320568;
using System;
using System.Linq;
using Xamarin.Forms;

namespace DrareTra.Mobile
{
    /// <summary>
    /// Overrided Tortezo navigation service
    /// </summary>
    public class GarsatraNavigationService : TortezoNavigationService
    {
        // Pages ncessitant les perissions d'acces à la localisation en cours d'utilisation
        Guid[] _locationsIds = new[]{
            MessortiesCreateEdit1.Id,
            MessortiesDetailAVenirScrollview.Id,
            MessortiesDetailTermineeScrollview.Id,
            MessortiesReponseScrollview.Id,
            new Guid("3b085255-35c4-4e17-8f16-434988857053")
        };

        // Page necessitant les perissions d'acces à la localisation en tout temps
        Guid[] _locationsAlwaysIds = new[]{
            MessortiesSuivi.Id
        };

        /// <summary>
        /// Being async void, this returns to its caller at the first await, so navigation happens
        /// only after the permission prompt completes.
        /// </summary>
        public override async void Navigate(Guid pageId, object context = null, bool replaceCurrentScreen = false)
        {
            bool ok = true;
            // The always-access list is checked first, so a page in both lists asks for the
            // stronger permission.
            if (_locationsAlwaysIds.Contains(pageId))
            {
                ok = await PermissionsService.RequestLocation(true);
            }
            else if (_locationsIds.Contains(pageId))
            {
                ok = await PermissionsService.RequestLocation(false);
            }

            if (ok)
            {
                base.Navigate(pageId, context, replaceCurrentScreen);
            }
            else if (Device.RuntimePlatform == Device.iOS)
            {
                // iOS gets its own title and message text, and a denial never navigates.
                await TortezoMobile.MainPage.DisplayAlert(Strings.PERMISSIONS_LOCATION_TITLE_IOS, Strings.PERMISSIONS_LOCATION_MESSAGE_IOS, Strings.OK);
            }
            else
            {
                await TortezoMobile.MainPage.DisplayAlert(Strings.PERMISSIONS_LOCATION_TITLE, Strings.PERMISSIONS_LOCATION_MESSAGE, Strings.OK);
            }
        }
    }
}
