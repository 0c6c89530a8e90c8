/*
 * Supplies Google Maps with 256×256 tiles. Each request is looked up first in a cache folder
 * through FileIOSync, and a tile that is not there is downloaded from an IGN WMTS service with the
 * key placed in the URL. Downloads are written to the cache only when ENABLE_AUTO_CACHE is set.
 */
using System;
using Android.Gms.Maps.Model;
using Java.Lang;
using Java.Net;

using System.Net.Http;
using System.IO;

namespace Tortezo.Mobile.Droid
{
    public class IGNTileProvider : Java.Lang.Object, ITileProvider
    {
        private string _ignKey;

        public static bool ENABLE_AUTO_CACHE = false;

        public IGNTileProvider(string ignKey)
        {
            _ignKey = ignKey;
        }

        public Tile GetTile(int x, int y, int zoom)
        {
            // Google's x and y map to WMTS TILECOL and TILEROW, and zoom maps to TILEMATRIX: zoom
            // 12, x 2075, y 1409 asks for TILEMATRIX=12, TILEROW=1409, TILECOL=2075.
            string url = string.Format("https://wxs.ign.fr/{0}/geoportail/wmts?LAYER=GEOGRAPHICALGRIDSYSTEMS.MAPS&EXCEPTIONS=text/xml&FORMAT=image/jpeg&SERVICE=WMTS&VERSION=1.0.0&REQUEST=GetTile&STYLE=normal&TILEMATRIXSET=PM&TILEMATRIX={1}&TILEROW={2}&TILECOL={3}", _ignKey, zoom, y, x);

            // That same tile is cached as tiles/12/2075-1409.jpeg under Files.CacheDirectory.
            string path = Path.Combine(Files.CacheDirectory, "tiles", zoom.ToString(), x.ToString() + "-" + y.ToString() + ".jpeg");
            byte[] image = null;

            if (Services.FileIOSync.FileExists(path))
            {
                image = Services.FileIOSync.ReadAllBytes(path);
            }
            else
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Add("Referer", "http://maps-viewer.example/viewer");
                    try
                    {
                        // The blocking Result calls fit Google Maps' usual use of GetTile from a
                        // background thread. An error status or any exception yields an empty
                        // byte array, which is not cached.
                        image = client.GetAsync(url).Result.EnsureSuccessStatusCode().Content.ReadAsByteArrayAsync().Result;
                        if (ENABLE_AUTO_CACHE)
                        {
                            string dirPath = Path.GetDirectoryName(path);
                            Services.FileIOSync.CreateDirectory(dirPath);
                            Services.FileIOSync.WriteAllBytes(path, image);
                        }
                    }
                    catch (System.Exception e) { image = new byte[0]; }

                }
            }

            // An empty array still yields a 256×256 Tile.
            return new Tile(256, 256, image);
        }
    }
}
