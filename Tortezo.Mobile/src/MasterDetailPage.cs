/*
 * Builds a Xamarin.Forms MasterDetailPage from a view model that names a master page and,
 * optionally, a detail page. The master page is rendered through the renderer with zero width and
 * then re-laid out with its real width each time its size changes. The detail page is either the
 * referenced page or a ContentPage built from this page's own ComponentsControls. Controls is then
 * either a new empty list or the detail ContentPage's list. The detail is wrapped in a
 * CustomNavigationPage and splits beside the master in landscape.
 */
using System;
using System.Collections.Generic;
using Tortezo.Mobile.Attributes;
using static Tortezo.Mobile.Services;
using Xamarin.Forms;

namespace Tortezo.Mobile

{
    [Page("tortezo.masterdetailpage", 1)]
    public class MasterDetailPage : Page
    {
        private Xamarin.Forms.Page _masterPage;
        private Xamarin.Forms.Page _detailPage;
        private Xamarin.Forms.MasterDetailPage _masterDetailPage;
        private Tortezo.Mobile.Page _masterECPage;

        [ViewModel]
        public MasterDetailPageViewModel ViewModel { get; set; }

        public override Xamarin.Forms.Page CreatePage(Tortezo.Mobile.Components.Page componentsPage, object context)
        {
            string name = componentsPage.Name;
            if (this.ViewModel != null && !string.IsNullOrWhiteSpace(this.ViewModel.Name))
            {
                name = this.ViewModel.Name;
            }
            if (name != null)
            {
                name = i18n.Translate(name);
            }

            // The width starts at 0 because the master's real width is only known after layout;
            // _masterPage_SizeChanged supplies it later.
            Rectangle masterBounds = new Rectangle(this.Bounds.X, this.Bounds.Y, 0, this.Bounds.Height);

            // Create the master page
            var page = ViewModel.MasterPageReference.GetPage();
            // MasterPageReference is dereferenced without a check, so it must be set. The Tortezo
            // page is kept, not only its Xamarin page, so the size handler can update its Bounds
            // and call its ForceLayout.
            _masterECPage = TortezoMobile.Renderer.RenderPage(page, context, false, masterBounds);
            _masterPage = _masterECPage.XamarinPage;
            _masterPage.SizeChanged += _masterPage_SizeChanged;

            // Create the detail page
            if (ViewModel.DetailPageReference != null && ViewModel.DetailPageReference.GetPage() != null)
            {

                // GetPage is called a second time here after the null check above, and its result
                // is rendered without bounds.
                var clonedPage = ViewModel.DetailPageReference.GetPage();
                _detailPage = TortezoMobile.Renderer.RenderPage(clonedPage, context, false).XamarinPage;
                this.Controls = new List<Control>();
            }
            else
            {
                // The fallback detail page shares this page's ComponentsControls list. Its view
                // model carries the already translated name, which ContentPage.CreatePage passes
                // through i18n.Translate again.
                ContentPage detailPage = new ContentPage()
                {
                    ComponentsControls = ComponentsControls,
                    ViewModel = new ContentPageViewModel()
                    {
                        Name = name
                    }
                };
                _detailPage = detailPage.CreateXamarinPage(componentsPage, context);
                _detailPage.Title = name;

                // This assigns the same list instance, so FindControlById on this page searches
                // the fallback detail page's controls.
                this.Controls = detailPage.Controls;
            }

            _masterDetailPage = new Xamarin.Forms.MasterDetailPage
            {
                Title = name
            };

            _masterDetailPage.Master = _masterPage;

            _masterDetailPage.Detail = new CustomNavigationPage(_detailPage);
            // SplitOnLandscape shows master and detail side by side in landscape and uses a
            // popover master in portrait.
            _masterDetailPage.MasterBehavior = MasterBehavior.SplitOnLandscape;

            if (Device.RuntimePlatform == Device.iOS)
            {
                // On iOS the master icon comes from the settings image name when one is set;
                // otherwise it falls back to the bundled menu image.
                if (!string.IsNullOrEmpty(TortezoSettings.MasterDetailPageSettings.MenuImageName))
                {
                    _masterDetailPage.Master.Icon = TortezoSettings.MasterDetailPageSettings.MenuImageName;
                }

                else
                    _masterDetailPage.Master.Icon = "ic_menu.png";
            }

            return _masterDetailPage;
        }

        /// <summary>
        /// Gives the master Tortezo page this page's origin and height plus the master's measured
        /// width, then forces it to lay out again.
        /// </summary>
        void _masterPage_SizeChanged(object sender, EventArgs e)
        {
            var masterBounds = new Rectangle(this.Bounds.X, this.Bounds.Y, this._masterPage.Width, this.Bounds.Height);

            // Base ComputeBounds removed the bar heights when bars are not translucent, so they
            // are added back here. For example, on iOS a 600 height with a 44 navigation bar and a
            // 20 status bar becomes 664. Android adds only the navigation bar height.
            if (Device.RuntimePlatform == Device.iOS && !Tortezo.Mobile.TortezoMobile.Application.BarTranslucent)
            {
                masterBounds.Height = masterBounds.Height + DisplayService.GetNavigationBarHeight() + DisplayService.GetStatusBarHeight();
            }
            else if (Device.RuntimePlatform == Device.Android && !Tortezo.Mobile.TortezoMobile.Application.BarTranslucent)
            {
                masterBounds.Height = masterBounds.Height + DisplayService.GetNavigationBarHeight();
            }
            _masterECPage.Bounds = masterBounds;
            _masterECPage.ForceLayout();
        }

        public  Xamarin.Forms.Page GetDetailPage()
        {
            return _detailPage;
        }

        public Xamarin.Forms.Page GetMasterPage()
        {
            return _masterPage;
        }

        public override PageViewModel GetViewModel()
        {
            return this.ViewModel;
        }

        /// <summary>
        /// The null-conditional calls make this do nothing for either page that CreatePage has not
        /// yet built.
        /// </summary>
        public override void ForceLayout()
        {
            _masterPage?.ForceLayout();
            _detailPage?.ForceLayout();
        }

    }
}
