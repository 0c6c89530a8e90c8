/*
 * Hooks a master-detail home page so that, the first time its side menu's presented state changes,
 * user info is refreshed and the menu page is laid out again. Each time the page appears, the
 * signed-in user's id is registered for push notifications. CustomizePage wires these handlers
 * only when it receives a MasterDetailPage and leaves any other page untouched.
 */
using Tortezo.Mobile;
using Tortezo.Mobile.Components;
using static Tortezo.Mobile.Services;
using System.Collections.Generic;
using Xamarin.Forms;
using MasterDetailPage = Xamarin.Forms.MasterDetailPage;

namespace DrareTra.Mobile
{
    public class AccueilPageCustomizer : IPageCustomizer
    {
        private Xamarin.Forms.Page _masterPage;
        private MasterDetailPage _masterDetailPage;
        /// <summary>
        /// Stays true until the first delayed refresh has run, which limits the refresh to the
        /// menu's first open or close.
        /// </summary>
        private bool _isfirst = true;

        public void CustomizePage(Tortezo.Mobile.Components.Page componentsPage, Tortezo.Mobile.Page tortezoPage, Xamarin.Forms.Page xamarinPage)
        {
            if (xamarinPage is MasterDetailPage)
            {
                _masterDetailPage = xamarinPage as MasterDetailPage;
                _masterPage = _masterDetailPage.Master;

                _masterDetailPage.IsPresentedChanged += MasterPage_IsPresentedChanged;
                xamarinPage.Appearing += XamarinPage_Appearing;
            }
        }

        private void XamarinPage_Appearing(object sender, System.EventArgs e)
        {
            if (AccountBusiness.UserInfos != null)
            {
                PushNotifications.RegisterForPushNotificationsIfNeeded(new List<string> { AccountBusiness.UserInfos.Id.ToString() });
            }
        }

        private void MasterPage_IsPresentedChanged(object sender, System.EventArgs e)
        {
            if (_isfirst)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await System.Threading.Tasks.Task.Delay(500);
                    VMAccount.Instance.UpdateUserInfos();

                    _isfirst = false;


                    await System.Threading.Tasks.Task.Delay(500);
                    _masterPage.ForceLayout();
                });
            }
        }
    }
}
