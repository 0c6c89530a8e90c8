/*
 * Wraps the platform search bar. Each text change goes to the view model's TextChanged handler if
 * one is set; otherwise it goes to an ISearchable control resolved through the view model's
 * reference. Placeholder, colours and font are applied from the view model on each context change.
 */
using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
    [Control("tortezo.searchbar", 1, "Search Bar", true, "#B7EBD9")]
    public class SearchBar : Control
    {
        private Xamarin.Forms.SearchBar _searchBar;

        [ViewModel]
        public SearchBarViewModel ViewModel { get; set; }
        protected override Xamarin.Forms.View CreateView()
        {
            this._searchBar = new Xamarin.Forms.SearchBar();
            this._searchBar.TextChanged += this._searchBar_TextChanged;
            return this._searchBar;
        }

        private void _searchBar_TextChanged(object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            // A TextChanged handler takes precedence over the built-in search. Nothing happens
            // without a view model, or when the reference resolves to something that is not
            // ISearchable.
            if (this.ViewModel != null)
            {
                if (this.ViewModel.TextChanged != null)
                {
                    this.ViewModel.TextChanged(this, e);
                }
                else
                {
                    if (this.ViewModel.SearchableControlReference != null)
                    {
                        if (this.ViewModel.SearchableControlReference.GetControl(this.Parent) is ISearchable searchable)
                        {
                            // Empty or whitespace-only text, such as "   ", clears the search
                            // instead of searching for spaces.
                            if (string.IsNullOrWhiteSpace(e.NewTextValue))
                            {
                                searchable.ClearSearch();
                            }
                            else
                            {
                                searchable.Search(e.NewTextValue);
                            }
                        }
                    }
                }
            }
        }

        protected override void OnContextChanged(object context)
        {
            // A null placeholder leaves the current placeholder unchanged; otherwise the text is
            // passed through i18n.Translate first.
            if (this.ViewModel.Placeholder != null)
            {
                this._searchBar.Placeholder = i18n.Translate(this.ViewModel.Placeholder);
            }

            this._searchBar.PlaceholderColor = this.ViewModel.PlaceholderColor;
            this._searchBar.TextColor = this.ViewModel.TextColor;
            this._searchBar.CancelButtonColor = this.ViewModel.CancelButtonColor;
            this._searchBar.FontFamily = Tortezo.Mobile.Services.FontsService.GetFont();
        }
    }
}
