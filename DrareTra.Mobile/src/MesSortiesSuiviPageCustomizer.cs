using Tortezo.Mobile;
using Tortezo.Mobile.Components;
using Ids.phoneandroidios320568;
using System;
using Xamarin.Forms;

namespace DrareTra.Mobile
{
    /// <summary>
    /// On every page except the tracking page itself, a ride that is still recording is stopped
    /// when that page appears.
    /// </summary>
    public class MesSortiesSuiviPageCustomizer : IPageCustomizer
    {
        public void CustomizePage(Tortezo.Mobile.Components.Page componentsPage, Tortezo.Mobile.Page tortezoPage, Xamarin.Forms.Page xamarinPage)
        {
            // The tracking page is left out so that opening it never stops its own recording.
            if (tortezoPage.Id != MessortiesSuivi.Id)
            {
                xamarinPage.Appearing += XamarinPage_Appearing;
            }
        }

        private void XamarinPage_Appearing(object sender, System.EventArgs e)
        {
            if (SortieBusiness.Instance.StopIfNeeded())
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // ne pas appeler this.DisplayAlert car une page modale est présentée
                    // The alert is shown on the main page because a modal page may be on top.
                    TortezoMobile.MainPage.DisplayAlert(Strings.SORTIE_PAUSE_TITLE, Strings.SORTIE_PAUSE_MESSAGE, Strings.OK);
                });
            }
        }
    }
}
