/*
 * Shows one draggable pin on a Google map for a GeolocationPickerMap and reports positions the
 * user picks back to the element. Drag-end and long-click handlers are attached once the native
 * map is ready and detached when the element is replaced. Both handlers pass the new coordinates
 * to the element's PinDragged rather than moving the pin. The pin is drawn from PinPosition in
 * OnMapReady and again whenever that property changes.
 */
using System.ComponentModel;
using System.IO;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Util;
using Tortezo.Mobile;
using Tortezo.Mobile.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Maps.Android;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;
using Rect = Android.Graphics.Rect;

namespace Tortezo.Mobile
{
    public class GeolocationPickerMapRenderer : MapRenderer
    {
        private GeolocationPickerMap _geolocMap;
        /// <summary>
        /// Created by the first draw that has a position; later draws only move it, so the icon is
        /// chosen once.
        /// </summary>
        private Marker _pin;
        private bool _isSetup;
        private bool _isDraw;

        public GeolocationPickerMapRenderer(Android.Content.Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Map> e)
        {
            base.OnElementChanged(e);

            if (Element != null)
            {
                _geolocMap = Element as GeolocationPickerMap;
            }

            if (e.OldElement != null)
            {
                // Unsubscribe
                NativeMap.MarkerDragEnd -= GoogleMap_MarkerDragEnd;
                NativeMap.MapLongClick -= GoogleMap_MapLongClick;
                NativeMap.MarkerDragStart -= GoogleMap_MarkerDragStart;
            }
        }

        protected override void OnMapReady(GoogleMap map)
        {
            base.OnMapReady(map);

            // Handlers and the first draw wait for the native map; any PinPosition set earlier is
            // shown here.
            NativeMap.MarkerDragEnd += GoogleMap_MarkerDragEnd;
            NativeMap.MapLongClick += GoogleMap_MapLongClick;
            NativeMap.MarkerDragStart += GoogleMap_MarkerDragStart;

            DrawPin();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Before the map is ready, NativeMap is null and changes are skipped; OnMapReady draws
            // the current position later.
            if (_geolocMap != null && NativeMap != null)
                switch (e.PropertyName)
                {
                    case nameof(GeolocationPickerMap.PinPosition):
                        DrawPin();
                        break;
                }
        }

        private async void DrawPin()
        {
            if (NativeMap == null || _geolocMap.PinPosition == null)
                return;

            // Marker work is posted to the main thread, so DrawPin returns before the pin is added
            // or moved.
            Device.BeginInvokeOnMainThread(() =>
            {
                var latLng = new LatLng(_geolocMap.PinPosition.Latitude, _geolocMap.PinPosition.Longitude);

                if (_pin == null)
                {
                    var options = new MarkerOptions();
                    options.Draggable(true);
                    options.SetPosition(latLng);
                    options.SetTitle("");

                    // A blank path, or one naming no existing file, falls back to the default
                    // marker icon.
                    if (string.IsNullOrWhiteSpace(_geolocMap.PinImageFilePath) ||
                        !File.Exists(_geolocMap.PinImageFilePath))
                    {
                        options.SetIcon(BitmapDescriptorFactory.DefaultMarker());
                    }
                    else
                    {
                        // 44 dp in pixels for this screen, e.g. 88 at a density of 2.0; the image
                        // becomes a square of that size.
                        var markerSize =
                            (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, 44, Context.Resources
                                .DisplayMetrics);
                        var bitmap = BitmapFactory.DecodeFile(_geolocMap.PinImageFilePath);
                        bitmap = ScaleBitmap(bitmap, markerSize, markerSize);
                        options.SetIcon(BitmapDescriptorFactory.FromBitmap(bitmap));
                    }

                    _pin = NativeMap.AddMarker(options);
                }
                else
                {
                    _pin.Position = latLng;
                }
            });
        }

        /// <summary>
        /// Stretches the whole source into a new width-by-height ARGB bitmap with filtering,
        /// ignoring aspect ratio, e.g. 100x50 drawn into 88x88.
        /// </summary>
        private Bitmap ScaleBitmap(Bitmap src, int width, int height)
        {
            var bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
            var paint = new Paint(PaintFlags.FilterBitmap);
            var src1 = new Rect(0, 0, src.Width, src.Height);
            var dst = new Rect(0, 0, width, height);
            new Canvas(bitmap).DrawBitmap(src, src1, dst, paint);

            return bitmap;
        }

        private void GoogleMap_MarkerDragStart(object sender, GoogleMap.MarkerDragStartEventArgs e)
        {
        }

        private void GoogleMap_MarkerDragEnd(object sender, GoogleMap.MarkerDragEndEventArgs e)
        {
            double lat = e.Marker.Position.Latitude;
            double lng = e.Marker.Position.Longitude;

            _geolocMap.PinDragged(this,
                new GeolocationPickerMapPinDraggedEventArgs
                {
                    NewLatitude = lat,
                    NewLongitude = lng
                });
        }

        /// <summary>
        /// A long press reports that point as if the pin had been dragged there; _pin moves only if
        /// PinPosition then changes and DrawPin runs.
        /// </summary>
        private void GoogleMap_MapLongClick(object sender, GoogleMap.MapLongClickEventArgs e)
        {
            double lat = e.Point.Latitude;
            double lng = e.Point.Longitude;

            _geolocMap.PinDragged(this,
                new GeolocationPickerMapPinDraggedEventArgs
                {
                    NewLatitude = lat,
                    NewLongitude = lng
                });
        }
    }
}
