/*
 * Spins the loader image on the pairing page for as long as the page is shown. Appearing sets a
 * flag and starts an endless rotation loop, and Disappearing clears the flag so the loop exits.
 */
using Tortezo.Mobile;
using Tortezo.Mobile.Components;
using Xamarin.Forms;
using Ids.phoneandroidios320568;

namespace DrareTra.Mobile
{
    public class BLECouplageCustomizer : IPageCustomizer
    {
        private bool _animate;
        private Tortezo.Mobile.Page _tortezoPage;

        public void CustomizePage(Tortezo.Mobile.Components.Page componentsPage, Tortezo.Mobile.Page tortezoPage, Xamarin.Forms.Page xamarinPage)
        {
            _tortezoPage = tortezoPage;
            xamarinPage.Appearing += XamarinPage_Appearing;
            xamarinPage.Disappearing += XamarinPage_Disappearing;
        }

        private void XamarinPage_Appearing(object sender, System.EventArgs e)
        {
            _animate = true;
            var view = _tortezoPage.FindControlById(VelosCouplage.ControlImageWebLoaderId).GetView();
            RotateElement(view);
        }

        private void XamarinPage_Disappearing(object sender, System.EventArgs e)
        {
            _animate = false;
        }

        private async void RotateElement(VisualElement element)
        {
            while (_animate)
            {
                await element.RotateTo(360, 800, Easing.Linear);
                // Snaps back to 0 in zero time so the next 0→360 turn starts from the same angle.
                // The flag is checked only between turns, so a turn already under way finishes.
                await element.RotateTo(0, 0, null);
            }
        }
    }
}
