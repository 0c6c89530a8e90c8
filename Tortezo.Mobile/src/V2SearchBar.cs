/*
 * Wraps a V2SearchBarView. It binds the text two-way and the colours toward the view, then sets a
 * translated placeholder and the app font directly on each context change.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    [Control("tortezo.v2.searchbar", 1, "V2 - Search Bar", true, "#B7EBD9")]
    public class V2SearchBar : Control
    {
        private V2SearchBarView _searchBar;

        [ViewModel] public V2SearchBarViewModel ViewModel { get; set; }

        protected override View CreateView()
        {
            _searchBar = new V2SearchBarView();

            return _searchBar;
        }

        protected override void OnContextChanged(object context)
        {
            SetBinding(_searchBar, Xamarin.Forms.SearchBar.TextProperty, "Text", BindingMode.TwoWay);
            SetBinding(_searchBar, Xamarin.Forms.SearchBar.TextColorProperty, "TextColor");
            SetBinding(_searchBar, Xamarin.Forms.SearchBar.CancelButtonColorProperty, "CancelButtonColor");
            SetBinding(_searchBar, Xamarin.Forms.SearchBar.PlaceholderColorProperty, "PlaceholderColor");
            SetBinding(_searchBar, V2SearchBarView.IconColorProperty, "IconColor");

            // A null or empty placeholder becomes "" without calling i18n.Translate; any other
            // value is translated and assigned once rather than bound, so later changes are not
            // picked up.
            _searchBar.Placeholder = !string.IsNullOrEmpty(ViewModel.Placeholder) ? i18n.Translate(ViewModel.Placeholder) : "";
            _searchBar.FontFamily = Services.FontsService.GetFont();
        }
    }
}
