/*
 * Supplies Google Maps tile overlay options backed by an IGNTileProvider built with the stored
 * key; the overlay is marked visible, and each call creates a new provider.
 */
using Android.Gms.Maps.Model;
using Android.Locations;
using Xamarin.Forms;
using static Tortezo.Mobile.Droid.IGNTileProvider;

namespace Tortezo.Mobile.Droid
{
    public class IGNMapTileProviderService: IMapTileProviderService
    {
        string _ignKey;

        public IGNMapTileProviderService(string ignKey)
        {
            _ignKey = ignKey;
        }

        public TileOverlayOptions GetTileOverlayOptions()
        {
            TileOverlayOptions options = new TileOverlayOptions();
            options.InvokeTileProvider(new IGNTileProvider(_ignKey));
            options.Visible(true);
            return options;
        }
    }
}
