/*
 * Builds a CustomTabbedPage with up to five tabs, each rendered through the renderer from a page
 * reference in the view model. Bounds are overridden to leave room for bars and tabs and are
 * trimmed further for each tab on iOS. Bar colors are applied later on the main thread, with the
 * view model's colors overriding the app-wide ones. Only tabs that render to a ContentPage are
 * added.
 */
using Tortezo.Mobile.Attributes;
using static Tortezo.Mobile.Services;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    [Page("tortezo.tabbedpage", 1)]
    public class TabbedPage :  Page
    {
        [ViewModel]
        public TabbedPageViewModel ViewModel { get; set; }

        /// <summary>
        /// This is null until CreatePage runs, so ForceLayout requires CreatePage to have been
        /// called.
        /// </summary>
        public CustomTabbedPage Page { get; set; }

        public override Xamarin.Forms.Page CreatePage(Tortezo.Mobile.Components.Page componentsPage, object context)
        {
            this.Page = new CustomTabbedPage();

            AddTab(this.ViewModel.Tab1Reference, context);
            AddTab(this.ViewModel.Tab2Reference, context);
            AddTab(this.ViewModel.Tab3Reference, context);
            AddTab(this.ViewModel.Tab4Reference, context);
            AddTab(this.ViewModel.Tab5Reference, context);

            // Bar colors are posted to the main thread and applied after CreatePage returns.
            Device.BeginInvokeOnMainThread(
                () =>
                {
                    if (this.ViewModel.BarTextColor.HasValue)
                    {
                        this.Page.BarTextColor = this.ViewModel.BarTextColor.Value;
                    }
                    else
                    {
                        this.Page.BarTextColor = TortezoMobile.BarTextColor;
                    }
                    if (this.ViewModel.BarBackgroundColor.HasValue)
                    {
                        this.Page.BarBackgroundColor = this.ViewModel.BarBackgroundColor.Value;
                    }
                    else
                    {
                        this.Page.BarBackgroundColor = TortezoMobile.BarBackgroundColor;
                    }
                }
                );


            return this.Page;
        }

        /// <summary>
        /// This runs from the base constructor. On Android the height loses the status, navigation
        /// and tab bars; for example, 640 - 24 - 56 - 48 gives 512.
        /// </summary>
        protected override void ComputeBounds()
        {
            double height = DisplayService.GetHeight();
            
            // Take into account the StatusBar and Navigation Bar if present
            if (Device.RuntimePlatform == Device.iOS)
            {
                double iosBarOffsets = 0;
                
                if (TortezoMobile.Application.BarTranslucent)
                {
                    // With translucent bars the offset is the status bar height minus the
                    // navigation bar height. For example, 20 - 44 = -24, which grows the height by
                    // 24 and moves the origin to (-24, -24). Without translucent bars the offset
                    // is 0 and the full screen height is kept.
                    iosBarOffsets = DisplayService.GetStatusBarHeight() - DisplayService.GetNavigationBarHeight();
                }
                
                height = height - iosBarOffsets;
                this.Bounds = new Rectangle(iosBarOffsets, iosBarOffsets, DisplayService.GetWidth(), height);
            }
            else
            {
                height = height - DisplayService.GetStatusBarHeight() - DisplayService.GetNavigationBarHeight() - DisplayService.GetTabsHeight();
                this.Bounds = new Rectangle(0, 0, DisplayService.GetWidth(), height);
            }
        }

        public override void ForceLayout()
        {
            this.Page.ForceLayout();
        }

        public override PageViewModel GetViewModel()
        {
            return this.ViewModel;
        }

        public void AddTab(PageReference pageRef, object context, FileImageSource tabIcon = null)
        {
            if (pageRef != null)
            {
                // Rectangle is a struct, so this is a copy, and the iOS height reduction below
                // does not change this.Bounds.
                var tabBounds = this.Bounds;
                var componentPageTab = pageRef.GetPage();


                if (Device.RuntimePlatform == Device.iOS)
                {
                    tabBounds.Height = tabBounds.Height - DisplayService.GetTabsHeight();
                }
                if (Device.RuntimePlatform == Device.Android)
                {
                    foreach(var control in componentPageTab.Controls)
                    {
                        // On Android, every control of the tab's components page is marked
                        // translucent or not to match the application bar setting before
                        // rendering.
                        control.IsTranslucentBackground = TortezoMobile.Application.BarTranslucent;
                    }
                }

                var pageTab = TortezoMobile.Renderer.RenderPage(componentPageTab, context, false, tabBounds);

                // Set the tab icon
                if (tabIcon != null && Device.RuntimePlatform == Device.iOS)
                {
                    pageTab.XamarinPage.Icon = tabIcon;
                }

                // A tab that renders to anything other than a ContentPage is rendered but never
                // added to the tab bar.
                if (pageTab.XamarinPage is Xamarin.Forms.ContentPage)
                {

                    this.Page.Children.Add(pageTab.XamarinPage as Xamarin.Forms.ContentPage);
                }
            }
        }
    }
}
