/*
 * Adds an icon-only edit button to the finished-sortie detail page that opens the notation editor
 * for this page's participation.
 */
using Tortezo.Mobile;
using Tortezo.Mobile.Components;
using Ids.phoneandroidios320568;
using Xamarin.Forms;

namespace DrareTra.Mobile
{
    public class MesSortieDetailTermineePageCustomizer : IPageCustomizer
    {
        public void CustomizePage(Tortezo.Mobile.Components.Page componentsPage, Tortezo.Mobile.Page tortezoPage, Xamarin.Forms.Page xamarinPage)
        {
            var context = tortezoPage.Context as VMSortieDetailTerminee;
            var toolbar = xamarinPage.ToolbarItems;
            var button = new ToolbarItem
            {
                Text = "",
                Icon = "edit",
                Command = new Command(() =>
                {
                    // Navigation is pushed on top with replaceCurrentScreen false, so the detail
                    // page stays underneath. The view model used here was captured when the page
                    // was customized.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        TortezoMobile.Navigate(MessortiesEditNotationScrollview.Id, new VMSortieEditNotation(context.Participation), false);
                    });
                })
            };
            toolbar.Add(button);
        }
    }
}
