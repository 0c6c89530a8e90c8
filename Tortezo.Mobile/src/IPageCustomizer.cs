using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public interface IPageCustomizer
    {
        /// <summary>
        /// Receives three page views: the components page, tortezoPage and the Xamarin.Forms page.
        /// </summary>
        void CustomizePage(Tortezo.Mobile.Components.Page componentsPage, Page tortezoPage, Xamarin.Forms.Page xamarinPage);
    }
}
