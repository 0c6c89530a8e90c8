/*
 * Lays a draggable-pin map, an address search bar and a loading indicator over each other. Each is
 * bound to the view model. The map is set up with the default center and radius, the pin is placed
 * from the configured coordinates if both are set, and then the device position is requested. A
 * search asks the view model to geocode and recenters the map on any position it returns.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Map with one draggable pin and an address search bar above it. The pin starts at the
    /// given pin position, else at the device location, else at the default point; the chosen
    /// position is kept in the view model's PinPosition.
    /// </summary>
    [Control("tortezo.geolocationpickermap", 1, "Geolocation Picker Map", true, "#ED6666")]
    public class GeolocationPickerMapControl : Control
    {
        [ViewModel]
        public GeolocationPickerMapControlViewModel ViewModel { get; set; }

        protected RelativeLayout _layout;
        protected GeolocationPickerMap _map;
        protected Xamarin.Forms.SearchBar _searchBar;
        protected Xamarin.Forms.ActivityIndicator _loader;

        protected override View CreateView()
        {
            _layout = new RelativeLayout();
            _map = new GeolocationPickerMap();
            _searchBar = new Xamarin.Forms.SearchBar { BackgroundColor = Color.White };
            _searchBar.SearchButtonPressed += _searchBar_SearchButtonPressed;
            _loader = new Xamarin.Forms.ActivityIndicator { IsRunning = true };

            // The map fills the whole layout, and the search bar and loader are added after it so
            // that they draw on top.
            _layout.Children.Add(_map,
                Constraint.Constant(0),
                Constraint.Constant(0),
                Constraint.RelativeToParent(p => p.Width),
                Constraint.RelativeToParent(p => p.Height));
            // The bar sits 8 from the top and left edges. Its width is Width − 16, which leaves 8
            // on the right as well.
            _layout.Children.Add(_searchBar,
                Constraint.Constant(8),
                Constraint.Constant(8),
                Constraint.RelativeToParent(p => p.Width - 16),
                Constraint.Constant(44));
            // Example: in a 300 × 500 layout, the 44-square loader sits at (128, 228), which
            // centers it.
            _layout.Children.Add(_loader,
                Constraint.RelativeToParent(p => p.Width * 0.5 - 22),
                Constraint.RelativeToParent(p => p.Height * 0.5 - 22),
                Constraint.Constant(44),
                Constraint.Constant(44));

            return _layout;
        }

        protected override void OnContextChanged(object context)
        {
            _map.BindingContext = ViewModel;
            // Bound TwoWay before the pin position is assigned below, so the assignment reaches
            // the map and pin drags reach the view model.
            _map.SetBinding(GeolocationPickerMap.PinPositionProperty, "PinPosition", BindingMode.TwoWay);
            _searchBar.BindingContext = ViewModel;
            _searchBar.SetBinding(Xamarin.Forms.SearchBar.TextProperty, "SearchTerm", BindingMode.TwoWay);
            _loader.BindingContext = ViewModel;
            _loader.SetBinding(VisualElement.IsVisibleProperty, "ShowLoader");

            // Init takes the default center and radius, plus the pin image path, which is null
            // when no pin image reference is set.
            _map.Init(ViewModel.DefaultLatitude, ViewModel.DefaultLongitude, ViewModel.DefaultRadiusInMeters, ViewModel.PinImageReference?.GetPath());
            // Both coordinates must be present. With only one of them, PinPosition is left
            // unchanged.
            if (ViewModel.DefaultPinLatitude.HasValue && ViewModel.DefaultPinLongitude.HasValue)
            {
                ViewModel.PinPosition = new TortezoPosition { Latitude = ViewModel.DefaultPinLatitude.Value, Longitude = ViewModel.DefaultPinLongitude.Value };
            }
            // Not awaited: the method returns while the device position is still loading.
            _map.LoadUserPositionAsync();
        }

        private async void _searchBar_SearchButtonPressed(object sender, System.EventArgs e)
        {
            // Takes no argument. The search bar has already written its text into SearchTerm
            // through the TwoWay binding.
            var position = await ViewModel.GeocodeAddressAsync();
            // A null result leaves the map where it is.
            if (position != null)
            {
                _map.SetLatLng(position.Latitude, position.Longitude);
            }
        }
    }
}
