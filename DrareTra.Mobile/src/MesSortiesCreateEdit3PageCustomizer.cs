/*
 * Refreshes the invited-friends list of the create/edit view model whenever the third step
 * disappears, whether another page is pushed over it or it is popped.
 */
using Tortezo.Mobile.Components;

namespace DrareTra.Mobile
{
    public class MesSortiesCreateEdit3PageCustomizer : Tortezo.Mobile.IPageCustomizer
    {
        public void CustomizePage(Page componentsPage, Tortezo.Mobile.Page tortezoPage, Xamarin.Forms.Page xamarinPage)
        {
            var vm = tortezoPage.Context as VMSortieCreateEdit;
            xamarinPage.Disappearing += (sender, args) =>
            {
                vm.RefreshInvitedFriends();
            };
        }
    }
}
