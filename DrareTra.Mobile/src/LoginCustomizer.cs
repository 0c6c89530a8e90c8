/*
 * Turns off the login view model's loader every time the login page appears, so a loader left on
 * when leaving the page is not still showing on return.
 */
using Tortezo.Mobile;
using Tortezo.Mobile.Components;
using System;
using Xamarin.Forms;

namespace DrareTra.Mobile
{
    public class LoginCustomizer : IPageCustomizer
    {
        private VMLogin _vm;

        #region IPageCustomizer implementation
        public void CustomizePage(Tortezo.Mobile.Components.Page componentsPage, Tortezo.Mobile.Page tortezoPage, global::Xamarin.Forms.Page xamarinPage)
        {
            _vm = tortezoPage.Context as VMLogin;
            xamarinPage.Appearing += XamarinPage_Appearing;
        }

        private void XamarinPage_Appearing(object sender, EventArgs e)
        {
            _vm.ShowLoader = false;
        }
        #endregion
    }
}
