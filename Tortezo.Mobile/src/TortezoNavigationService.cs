using System;
using System.Linq;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Default navigation: renders the page with the given context and pushes it on
    /// TortezoMobile.MainPage, on the main thread.
    /// </summary>
    public class TortezoNavigationService : INavigationService
    {
        /// <summary>
        /// With replaceCurrentScreen the page that was on top is removed once the new one is
        /// pushed. Called on the main thread, the page is pushed before this returns.
        /// </summary>
        public virtual void Navigate(Guid pageId, object context = null, bool replaceCurrentScreen = false)
        {
            System.Action navigate = () =>
            {
                var componentsPage = Targets.FindPageWithId(TortezoMobile.Application, TortezoMobile.DisplayTarget, pageId);
                var page = TortezoMobile.Renderer.RenderPage(componentsPage, context, setupAnalytics: true);

                var navigation = TortezoMobile.MainPage.Navigation;
                var previousPage = navigation.NavigationStack.LastOrDefault();
                TortezoMobile.MainPage.PushAsync(page.XamarinPage);
                if (replaceCurrentScreen && previousPage != null)
                {
                    navigation.RemovePage(previousPage);
                }
                TortezoMobile.LastPageIsReplaceCurrentScreen = replaceCurrentScreen;
            };

            if (Device.IsInvokeRequired)
            {
                Device.BeginInvokeOnMainThread(navigate);
            }
            else
            {
                navigate();
            }
        }

        /// <summary>
        /// Takes the page off the navigation stack: popped when on top, removed otherwise.
        /// Returns false when the page is not on the stack.
        /// </summary>
        public virtual bool GoBack(Xamarin.Forms.Page page)
        {
            var navigation = TortezoMobile.MainPage.Navigation;
            if (!navigation.NavigationStack.Contains(page))
            {
                return false;
            }
            Device.BeginInvokeOnMainThread(() =>
            {
                if (navigation.NavigationStack.LastOrDefault() == page)
                {
                    TortezoMobile.MainPage.PopAsync();
                }
                else
                {
                    navigation.RemovePage(page);
                }
            });
            return true;
        }
    }
}
