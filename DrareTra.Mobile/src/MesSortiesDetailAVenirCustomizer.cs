/*
 * Adds an icon-only edit button to the upcoming-sortie detail page. Its command calls Edit on the
 * view model captured when the page was customized, so a later change of the page context does not
 * affect it.
 */
using Tortezo.Mobile;
using Tortezo.Mobile.Components;
using Ids.phoneandroidios320568;
using Xamarin.Forms;

namespace DrareTra.Mobile
{
    public class MesSortiesDetailAVenirCustomizer : IPageCustomizer
    {
        public void CustomizePage(Tortezo.Mobile.Components.Page componentsPage, Tortezo.Mobile.Page tortezoPage, Xamarin.Forms.Page xamarinPage)
        {
            var vm = tortezoPage.Context as VMSortieDetailAVenir;
            var toolbar = xamarinPage.ToolbarItems;
            var button = new ToolbarItem
            {
                Text = "",
                Icon = "edit",
                Command = new Command(() =>
                {
                    vm.Edit();
                })
            };

            toolbar.Add(button);
        }
    }
}
