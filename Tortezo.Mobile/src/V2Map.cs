/*
 * Hosts a V2MapView with a centred activity indicator and, on Android only, an extra round button
 * handed to the map view as its geolocation button. OnContextChanged rejects draggable pins
 * combined with clustering, binds items, cluster styling, KML and centre, and copies the pin field
 * names and flags. It then moves to the default region, applies the centering rule, and draws.
 * Location work runs on background tasks and sends its map changes back to the main thread. Map
 * and pin events are forwarded to the matching view-model actions.
 */
using Tortezo.Mobile.Attributes;
using System;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace Tortezo.Mobile
{
    [Control("tortezo.v2.map", 1, "V2 - Map", true, "#DD88EE")]
    public class V2Map : Control
    {
        private V2MapView _map;
        private Xamarin.Forms.ActivityIndicator _loader;
        /// <summary>
        /// Stays null except on Android, where CreateView creates it.
        /// </summary>
        private ButtonView _androidGeolocButton;

        [ViewModel] public V2MapViewModel ViewModel { get; set; }

        protected override View CreateView()
        {
            var layout = new RelativeLayout();
            _map = new V2MapView();
            _map.HasZoomEnabled = true;
            _map.IsShowingUser = false;
            // Event handlers are attached once, when the view is built, not on each context
            // change.
            _map.OnPinSelected += _map_OnPinSelected;
            _map.OnPinClicked += _map_OnPinClicked;
            _map.OnClusterClicked += _map_OnClusterClicked;
            _map.OnMapClicked += _map_OnMapClicked;
            _map.OnMapLongClicked += _map_OnMapLongClicked;
            _loader = new Xamarin.Forms.ActivityIndicator();

            layout.Children.Add(_map,
                Constraint.Constant(0),
                Constraint.Constant(0),
                Constraint.RelativeToParent(p => p.Width),
                Constraint.RelativeToParent(p => p.Height));

            layout.Children.Add(_loader,
                Constraint.RelativeToParent(p => p.Width * 0.5 - 22),
                Constraint.RelativeToParent(p => p.Height * 0.5 - 22),
                Constraint.Constant(44),
                Constraint.Constant(44));

            if (Device.RuntimePlatform == Device.Android)
            {
                _androidGeolocButton = new ButtonView()
                {
                    BackgroundColor = Color.White,
                    CornerRadius = 22,
                };
                // The button is a 64-unit square placed 8 units from the top and right edges; for
                // example, a parent 360 wide puts it at x = 360 − 64 − 8 = 288.
                var size = 64;

                layout.Children.Add(_androidGeolocButton,
                    Constraint.RelativeToParent(p => p.Width - size - 8),
                    Constraint.RelativeToParent(p => 8),
                    Constraint.Constant(size),
                    Constraint.Constant(size));

                _map.AndroidGeolocButton = _androidGeolocButton;
            }

            return layout;
        }

        public V2MapView GetMap()
        {
            // Returns null if called before CreateView has run.
            return _map;
        }

        protected override void OnContextChanged(object context)
        {
            // This check runs before any binding is made, so the exception leaves the map
            // unconfigured for this context.
            if (ViewModel.PinDraggable && ViewModel.EnableClustering)
            {
                throw new Exception("V2 - MapView : Pin draggable not supported with clustering");
            }

            SetBinding(_map, V2MapView.ItemsSourceProperty, "ItemsSource", BindingMode.TwoWay);
            SetBinding(_map, V2MapView.ClusterFillColorProperty, "ClusterFillColor");
            SetBinding(_map, V2MapView.ClusterStrokeColorProperty, "ClusterStrokeColor");
            SetBinding(_map, V2MapView.ClusterTextColorProperty, "ClusterTextColor");
            SetBinding(_map, V2MapView.KmlUrlProperty, "KmlUrl");
            SetBinding(_map, V2MapView.EnableClusteringProperty, "EnableClustering");
            // CenterMapPosition passes through MapSpanConverter, which turns a MapPosition into a
            // MapSpan.
            SetBinding(_map, V2MapView.CenterProperty, "CenterMapPosition", converter: new MapSpanConverter());
            SetBinding(_map, V2MapView.PinDraggableProperty, "PinDraggable");
            SetBinding(_map, V2MapView.KMLLineStringsProperty, "Linestrings");

            // The ShowUser binding is made only after location permission is granted. The task is
            // not awaited, so the rest of this method continues without waiting for the permission
            // result. The binding is dispatched to the main thread because the continuation may
            // run elsewhere.
            Task.Run(async () =>
            {
                if (await Services.PermissionsService.RequestLocation())
                {
                    Device.BeginInvokeOnMainThread(() =>
                        SetBinding(_map, Map.IsShowingUserProperty, "ShowUser"));
                }
            });

            _map.PinTitleProperty = ViewModel.PinTitleProperty;
            _map.PinLatitudeProperty = ViewModel.PinLatitudeProperty;
            _map.PinLongitudeProperty = ViewModel.PinLongitudeProperty;
            _map.PinIconProperty = ViewModel.PinIconProperty;
            _map.PinTintColor = ViewModel.TintPinIcon;
            _map.ClusterTitleFormat = ViewModel.ClusterTitleFormat;
            _map.AutoZoomOnClusters = ViewModel.AutoZoomOnClusters;
            _map.ShowUserTrackingButton = ViewModel.ShowUserTrackingButton;

            // The map is first moved to the default centre and radius, so it already has a region
            // if the user lookup fails or the rule only sets a flag. For example,
            // DefaultRadiusInKM = 5 spans 5 km around the default position.
            _map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(ViewModel.DefaultLatitude, ViewModel.DefaultLongitude),
                Distance.FromKilometers(ViewModel.DefaultRadiusInKM)));

            if (ViewModel.CenteringRule == V2MapViewModel.CenteringRuleEnum.User)
            {
                // Replaces the default region with one of the same radius around the user's
                // position. Any exception from the position lookup is swallowed, leaving the
                // default region in place.
                Task.Run(async () =>
                {
                    try
                    {
                        var userPosition = await Services.Geolocator.GetPositionAsync();
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            _map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(userPosition.Latitude, userPosition.Longitude),
                                Distance.FromKilometers(ViewModel.DefaultRadiusInKM)));
                        });
                    }
                    catch (Exception)
                    {
                    }
                });
            }
            else if (ViewModel.CenteringRule == V2MapViewModel.CenteringRuleEnum.Items)
            {
                // The Items and UserAndItems rules only set a flag on the map view, which does the
                // centring itself.
                _map.AutoCenterOnPins = true;
            }
            else if (ViewModel.CenteringRule == V2MapViewModel.CenteringRuleEnum.UserAndItems)
            {
                _map.AutoCenterOnPinsAndUser = true;
            }

            // Called last, after every property above has been set.
            _map.Draw(true);
        }

        private void _map_OnMapClicked(object sender, TortezoPosition e)
        {
            ViewModel.MapClickAction?.Execute(this, e);
        }

        private void _map_OnMapLongClicked(object sender, TortezoPosition e)
        {
            ViewModel.MapLongClickAction?.Execute(this, e);
        }

        private void _map_OnPinSelected(object sender, object e)
        {
            // ViewModel?. turns the event into a no-op while no view model is set.
            ViewModel?.PinSelectedAction?.Execute(this, e);
        }

        private void _map_OnPinClicked(object sender, object e)
        {
            ViewModel?.PinTappedAction?.Execute(this, e);
        }

        private void _map_OnClusterClicked(object sender, object e)
        {
            ViewModel?.ClusterTappedAction?.Execute(this, e);
        }
    }

    /// <summary>
    /// A one-way converter. Convert builds a MapSpan centred on a MapPosition's latitude and
    /// longitude, using its RadiusInKM as the radius (RadiusInKM = 2 gives a 2 km distance). Any
    /// other value, including null, converts to null. ConvertBack always returns null, so nothing
    /// is written back through this converter.
    /// </summary>
    public class MapSpanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is V2MapViewModel.MapPosition mapPosition)
            {
                return MapSpan.FromCenterAndRadius(new Position(mapPosition.Latitude, mapPosition.Longitude),
                        Distance.FromKilometers(mapPosition.RadiusInKM));
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
