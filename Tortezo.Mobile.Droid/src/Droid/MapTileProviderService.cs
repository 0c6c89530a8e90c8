/*
 * Declares a contract that supplies Google Maps tile overlay options, plus three location-tracking
 * modes.
 */
using Android.Gms.Maps.Model;
using Xamarin.Forms;

namespace Tortezo.Mobile.Droid
{
    public interface IMapTileProviderService
    {
        TileOverlayOptions GetTileOverlayOptions();
    }

    public enum MyLocationTrackingStatus
    {
        NoTrack, Track, TrackWithBearing
    }
}
