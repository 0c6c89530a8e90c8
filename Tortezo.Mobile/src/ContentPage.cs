/*
 * Turns a components page into a titled Xamarin.Forms ContentPage whose content is an
 * AbsoluteLayout. The renderer fills that layout from ComponentsControls on creation and from
 * Controls again on each ForceLayout. The title comes from the view model's Name when it is not
 * blank, otherwise from the components page, and is passed through i18n.Translate.
 */
using System.Collections.Generic;
using Tortezo.Mobile.Attributes;
using Tortezo.Mobile.Components;
using static Tortezo.Mobile.Services;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    [Page("tortezo.contentpage", 1)]
    public class ContentPage : Page
    {
        private AbsoluteLayout _layout;
        private Xamarin.Forms.ContentPage _page;

        [ViewModel]
        public ContentPageViewModel ViewModel { get; set; }

        public ContentPage()
        {
            this.Controls = new List<Control>();
        }

        /// <summary>
        /// For example, a view model Name of "Home" wins over componentsPage.Name and is
        /// translated, while a blank view model Name falls back to the components page name. A null
        /// name skips translation and leaves the title null. _layout is stored so that ForceLayout
        /// can re-render into the same layout.
        /// </summary>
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

            _page = new Xamarin.Forms.ContentPage
            {
                Title =  name
            };

            _layout = new AbsoluteLayout();

            TortezoMobile.Renderer.RenderComponentControlsToLayout(this.ComponentsControls, this, _layout, context);

            _page.Content = _layout;

            return _page;
        }

        public override PageViewModel GetViewModel()
        {
            return this.ViewModel;
        }

        /// <summary>
        /// Re-renders Controls, not ComponentsControls, into the layout built by CreatePage using
        /// the stored Context, so CreatePage must run first or _layout is still null.
        /// </summary>
        public override void ForceLayout()
        {
            TortezoMobile.Renderer.RenderControlsToLayout(this.Controls, _layout, this.Context);
        }
    }
}
