/*
 * Adds an add button to the sorties list page. It opens the first create/edit step with a fresh
 * view model built with a null argument, pushed on top so the list stays beneath.
 */
using Tortezo.Mobile;
using Tortezo.Mobile.Components;
using Ids.phoneandroidios320568;
using Xamarin.Forms;

namespace DrareTra.Mobile
{
    public class MesSortiesPageCustomizer : IPageCustomizer
    {
        public void CustomizePage(Tortezo.Mobile.Components.Page componentsPage, Tortezo.Mobile.Page tortezoPage, Xamarin.Forms.Page xamarinPage)
        {
            var toolbar = xamarinPage.ToolbarItems;
            var button = new ToolbarItem
            {
                Text = "",
                Icon = "ic_add",
                Command = new Command(() =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        TortezoMobile.Navigate(MessortiesCreateEdit1Scrollview.Id, new VMSortieCreateEdit(null), false);
                    });
                })
            };
            toolbar.Add(button);
        }
    }
}
