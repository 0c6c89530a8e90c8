/*
 * Each time the second create/edit step appears, the invited-friends list is refreshed, so it
 * reflects changes made while another page was on top.
 */
using Tortezo.Mobile.Components;
using Xamarin.Forms;

namespace DrareTra.Mobile
{
    public class MesSortiesCreateEdit2PageCustomizer : Tortezo.Mobile.IPageCustomizer
    {
        private VMSortieCreateEdit _vm;

        public void CustomizePage(Tortezo.Mobile.Components.Page componentsPage, Tortezo.Mobile.Page tortezoPage, Xamarin.Forms.Page xamarinPage)
        {
            _vm = tortezoPage.Context as VMSortieCreateEdit;
            xamarinPage.Appearing += XamarinPage_Appearing;
        }

        private void XamarinPage_Appearing(object sender, System.EventArgs e)
        {
            _vm.RefreshInvitedFriends();
        }
    }
}
