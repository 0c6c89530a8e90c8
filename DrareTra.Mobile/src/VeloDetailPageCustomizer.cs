/*
 * Adds edit and delete items to the detail page's toolbar when the page's context is a VMVelo,
 * each forwarding to the matching action on the view model. With any other context, no items are
 * added.
 */
using Tortezo.Mobile;
using Tortezo.Mobile.Components;
using Ids.phoneandroidios320568;
using Xamarin.Forms;

namespace DrareTra.Mobile
{
    public class VeloDetailPageCustomizer : IPageCustomizer
    {
        #region IPageCustomizer implementation

        public async void CustomizePage(Tortezo.Mobile.Components.Page componentsPage, Tortezo.Mobile.Page tortezoPage, Xamarin.Forms.Page xamarinPage)
        { 
            if (tortezoPage.Context is VMVelo)
            {
                // The view model is captured here, so both commands act on the context the page
                // had when it was customized.
                VMVelo vmVelo = tortezoPage.Context as VMVelo;
                var toolbar = xamarinPage.ToolbarItems;
                var button = new ToolbarItem
                {
                    Text = Strings.EDIT,
                    Icon = "edit",
                    Command = new Command(() =>
                    {
                        vmVelo.EditAction();
                    })
                };
                // Secondary order places the items in the platform's secondary toolbar area, such
                // as an overflow menu, instead of showing them as primary icons.
                button.Order = ToolbarItemOrder.Secondary;
                toolbar.Add(button);

                var button2 = new ToolbarItem
                {
                    Text = Strings.DELETE,
                    Icon = "delete",
                    Command = new Command(() =>
                    {
                        vmVelo.DeleteAction();
                    })
                };
                button2.Order = ToolbarItemOrder.Secondary;
                toolbar.Add (button2);
           
            }
        }
        #endregion
    }

}
