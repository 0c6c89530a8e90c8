/*
 * Offers no tile overlay: GetTileOverlayOptions returns null, and callers of this service receive
 * that null as it is.
 */
using Android.Gms.Maps.Model;
using Android.Locations;
using Xamarin.Forms;
using static Tortezo.Mobile.Droid.IGNTileProvider;

namespace Tortezo.Mobile.Droid
{
    public class TortezoMapTileProviderService : IMapTileProviderService
    {
        public TileOverlayOptions GetTileOverlayOptions()
        {
            return null;
        }
    }
}
