/*
 * Provides a map for picking one location, held in the two-way bindable PinPosition. Init stores
 * the fallback centre and radius, recenters the map and wires PinDragged so drag results become a
 * new PinPosition. SetLatLng and LoadUserPositionAsync both set the pin and then recenter on it
 * with the stored radius. Every recenter goes through the three-argument MoveToRegion, which posts
 * the move to the main thread.
 */
using System;
using static Tortezo.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace Tortezo.Mobile
{
    public class GeolocationPickerMap : Map
    {
        double _defaultLatitude;
        double _defaultLongitude;
        /// <summary>
        /// Stays 0 until Init runs, so SetLatLng or LoadUserPositionAsync called earlier recenter
        /// with a zero radius.
        /// </summary>
        double _defaultRadius;

        /// <summary>
        /// TwoWay means a PinPosition set here, for example from a drag, is written back to
        /// whatever source it is bound to.
        /// </summary>
        public static BindableProperty PinPositionProperty =
            BindableProperty.Create(nameof(PinPosition), typeof(TortezoPosition), typeof(TortezoPosition), null, BindingMode.TwoWay);

        /// <summary>
        /// A plain delegate property rather than an event; invoking it with drop coordinates runs
        /// the handler added in Init.
        /// </summary>
        public EventHandler<GeolocationPickerMapPinDraggedEventArgs> PinDragged { get; set; }
        
        public TortezoPosition PinPosition
        {
            get { return (TortezoPosition)GetValue(PinPositionProperty); }
            set { SetValue(PinPositionProperty, value); }
        }

        public string PinImageFilePath { get; set; }

        public GeolocationPickerMap()
        {
        }

        /// <summary>
        /// Call once: each call adds another PinDragged handler.
        /// </summary>
        public void Init(double defaultLatitude, double defaultLongitude, double defaultRadius, string pinImageFilePath)
        {
            PinImageFilePath = pinImageFilePath;
            _defaultLatitude = defaultLatitude;
            _defaultLongitude = defaultLongitude;
            _defaultRadius = defaultRadius;

            MoveToRegion(_defaultLatitude, _defaultLongitude, _defaultRadius);

            PinDragged += (sender, args) =>
            {
                PinPosition = new TortezoPosition { Latitude = args.NewLatitude, Longitude = args.NewLongitude };
            };
        }


        public void SetLatLng(double latitude, double longitude)
        {
            SetDraggablePin(latitude, longitude);
            MoveToRegion(latitude, longitude, _defaultRadius);
        }

        /// <summary>
        /// Priority is the existing PinPosition, then the device location, then the defaults; a
        /// location failure is only logged.
        /// </summary>
        public async void LoadUserPositionAsync()
        {
            // Stays null both when the lookup throws and when it returns nothing, and the branches
            // below treat both the same way.
            TortezoPosition userPosition = null;
            try
            {
                userPosition = await Geolocator.GetPositionAsync();
            } catch(Exception ex)
            {
                Logger.Log(LogLevel.Warning, "An error occured while retrieving user location : " + ex.Message);
            }

            // The location lookup has already been awaited, but an existing PinPosition still wins
            // over it.
            if (PinPosition != null)
            {
                SetDraggablePin(PinPosition.Latitude, PinPosition.Longitude);
                MoveToRegion(PinPosition.Latitude, PinPosition.Longitude, _defaultRadius);
            }
            else if(userPosition == null)
            {
                SetDraggablePin(_defaultLatitude, _defaultLongitude);
                MoveToRegion(_defaultLatitude, _defaultLongitude, _defaultRadius);
            }
            else
            {
                SetDraggablePin(userPosition.Latitude, userPosition.Longitude);
                MoveToRegion(userPosition.Latitude, userPosition.Longitude, _defaultRadius);
            }
        }

        void SetDraggablePin(double lat, double lng)
        {
            // There is no separate pin object: moving the pin means replacing PinPosition.
            PinPosition = new TortezoPosition { Latitude = lat, Longitude = lng };
        }

        public void MoveToRegion(double lat, double lng, double radius)
        {
            // Marshalled to the main thread because this may run after an await.
            Device.BeginInvokeOnMainThread(() => 
            {
                // The radius is passed to Distance in metres, and the span covers a circle of that
                // radius around the centre.
                MoveToRegion(MapSpan.FromCenterAndRadius(new Position(lat, lng), new Distance(radius)));
            });
        }
    }

    public class GeolocationPickerMapDraggablePin
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public ImageSource Image { get; set; }
    }

    public class GeolocationPickerMapPinDraggedEventArgs
    {
        public double NewLatitude { get; set; }
        public double NewLongitude { get; set; }
    }
}
