// Stand-in for the Android host: Google Play services (Android.Gms.Maps and .Model, Android.Gms.Gcm,
// Android.Gms.Common, Android.Gms.Common.Apis).
using System;
using Android.Content;
using Android.Gms.Maps.Model;
using Android.Graphics;

namespace Android.Gms.Maps
{
    /// <summary>
    /// The native map: camera, markers, polylines, tile overlays and their events.
    /// </summary>
    public sealed class GoogleMap : Java.Lang.Object
    {
        /// <summary>
        /// Returns null, unlike Google Play services, which gives the current camera; Projection
        /// below is null too.
        /// </summary>
        public CameraPosition CameraPosition => default;

        public Projection Projection => default;

        /// <summary>
        /// No event of this map is ever raised here, unlike the real map, which raises them on user
        /// touches.
        /// </summary>
        public event EventHandler<InfoWindowClickEventArgs> InfoWindowClick;

        public event EventHandler<MarkerClickEventArgs> MarkerClick;

        public event EventHandler<PolylineClickEventArgs> PolylineClick;

        public event EventHandler<MarkerDragStartEventArgs> MarkerDragStart;

        public event EventHandler<MarkerDragEndEventArgs> MarkerDragEnd;

        public event EventHandler<MapLongClickEventArgs> MapLongClick;

        public void Clear()
        {
        }

        /// <summary>
        /// The Add methods draw nothing and return null, unlike the real map, which returns the
        /// added Marker, Polyline or TileOverlay.
        /// </summary>
        public Marker AddMarker(MarkerOptions options) => default;

        public Polyline AddPolyline(PolylineOptions options) => default;

        public TileOverlay AddTileOverlay(TileOverlayOptions options) => default;

        public class InfoWindowClickEventArgs : EventArgs
        {
            public Marker Marker { get; }
        }

        public class MarkerClickEventArgs : EventArgs
        {
            public Marker Marker { get; }
        }

        public class PolylineClickEventArgs : EventArgs
        {
            public Polyline Polyline { get; }
        }

        public class MarkerDragStartEventArgs : EventArgs
        {
            public Marker Marker { get; }
        }

        public class MarkerDragEndEventArgs : EventArgs
        {
            public Marker Marker { get; }
        }

        public class MapLongClickEventArgs : EventArgs
        {
            public LatLng Point { get; }
        }
    }

    public sealed class Projection : Java.Lang.Object
    {
        public VisibleRegion VisibleRegion => default;
    }
}

namespace Android.Gms.Maps.Model
{
    public sealed class LatLng : Java.Lang.Object
    {
        /// <summary>
        /// Stores the values as given, whereas Google Play services clamps latitude to [-90, 90]
        /// and wraps longitude into [-180, 180).
        /// </summary>
        public LatLng(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }
    }

    public sealed class LatLngBounds : Java.Lang.Object
    {
        public LatLng Northeast => default;

        public LatLng Southwest => default;
    }

    public sealed class VisibleRegion : Java.Lang.Object
    {
        public LatLngBounds LatLngBounds => default;
    }

    public sealed class CameraPosition : Java.Lang.Object
    {
        public LatLng Target => default;
    }

    public sealed class Marker : Java.Lang.Object
    {
        public string Id => default;

        public LatLng Position { get; set; }

        public void Remove()
        {
        }

        public void ShowInfoWindow()
        {
        }
    }

    public sealed class MarkerOptions : Java.Lang.Object
    {
        public MarkerOptions SetPosition(LatLng latlng) => this;

        public MarkerOptions SetTitle(string title) => this;

        public MarkerOptions Anchor(float u, float v) => this;

        public MarkerOptions SetIcon(BitmapDescriptor icon) => this;

        public MarkerOptions Draggable(bool draggable) => this;
    }

    public sealed class BitmapDescriptor : Java.Lang.Object
    {
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor DefaultMarker() => default;

        public static BitmapDescriptor FromBitmap(Bitmap image) => default;
    }

    public sealed class Polyline : Java.Lang.Object
    {
        public string Id => default;

        public void Remove()
        {
        }
    }

    public sealed class PolylineOptions : Java.Lang.Object
    {
        public PolylineOptions Add(params LatLng[] points) => this;

        public PolylineOptions InvokeColor(int color) => this;

        public PolylineOptions InvokeWidth(float width) => this;

        public PolylineOptions Clickable(bool clickable) => this;
    }

    public sealed class TileOverlay : Java.Lang.Object
    {
    }

    public sealed class TileOverlayOptions : Java.Lang.Object
    {
        public TileOverlayOptions InvokeTileProvider(ITileProvider tileProvider) => this;

        public TileOverlayOptions Visible(bool visible) => this;
    }

    public interface ITileProvider
    {
        Tile GetTile(int x, int y, int zoom);
    }

    public sealed class Tile : Java.Lang.Object
    {
        public Tile(int width, int height, byte[] data)
        {
        }
    }
}

namespace Android.Gms.Gcm
{
    /// <summary>
    /// Registration with the push service: each registration gives a new token for this app on
    /// this phone.
    /// </summary>
    public class GoogleCloudMessaging : Java.Lang.Object
    {
        public static GoogleCloudMessaging GetInstance(Context context) => new GoogleCloudMessaging();

        /// <summary>
        /// Makes up a random token locally without contacting any server, unlike Google Play
        /// services, whose Register performs a blocking registration with the push service.
        /// </summary>
        public string Register(params string[] senderIds) => "gcm-" + System.Guid.NewGuid().ToString("N");

        public void Unregister()
        {
        }
    }
}

namespace Android.Gms.Common
{
    /// <summary>
    /// Keeps the namespace that Tortezo.Mobile.Droid imports; nothing in it is used.
    /// </summary>
    internal static class NamespaceUsed
    {
    }
}

namespace Android.Gms.Common.Apis
{
    public sealed class Api : Java.Lang.Object
    {
    }
}
