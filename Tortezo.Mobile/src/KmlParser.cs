/*
 * Loads line geometry from a KML document at a URL, downloading it at most once every three hours
 * and otherwise reading a cached copy. LoadKmlAsync reads the timestamp kept by GetDownloadKMLDate
 * and SetDownloadKMLDate. When that timestamp is stale it calls DownloadKML, which stores both the
 * text and a new timestamp, and any download failure falls back to the cache. The text is parsed
 * with SharpKml and every placemark is visited. Each LineString geometry, whether direct or inside
 * a MultipleGeometry, becomes a styled LineString.
 */
using static Tortezo.Mobile.Services;
using Newtonsoft.Json;

using SharpKml.Base;
using SharpKml.Dom;
using SharpKml.Engine;

using System;
using System.Linq;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public static class KmlParser
    {
        public const double ANDROID_MULTIPLIER = 1;
        public const string DIR_KMLS = "kmls";

        /// <summary>
        /// Never throws out of its own body, because every exception is caught and logged. It
        /// returns an empty list for a blank URL, for blank or missing text, or for a failure at
        /// any step.
        /// </summary>
        public static async Task<List<LineString>> LoadKmlAsync(string kmlUrl)
        {
            var result = new List<LineString>();

            try
            {
                Logger.Debug("LoadKML 1");

                if(!string.IsNullOrWhiteSpace(kmlUrl))
                {
                    Logger.Debug("LoadKML 2");
                    string kmlStr = null;
                    // Without both a timestamp and a cached file, this is one tick after
                    // DateTime.MinValue, so the span is huge and a download is tried. Example: a
                    // download two hours ago gives a span of about 2h, which is not over 3h, so
                    // the cache is read.
                    var lastDownloadDate = GetDownloadKMLDate(kmlUrl);
                    var lastDownloadSpan = DateTime.UtcNow - lastDownloadDate;
                    Logger.Debug("LoadKML 3 " + lastDownloadSpan.TotalHours.ToString() + " /3h");
                    // The comparison is strict, so a span of exactly three hours still reads the
                    // cache.
                    if(lastDownloadSpan > TimeSpan.FromHours(3))
                    {
                        try
                        {
                            Logger.Debug("LoadKML 4");
                            kmlStr = await DownloadKML(kmlUrl);
                        }
                        catch (Exception ex)
                        {
                            Logger.Debug("LoadKML 5 " + ex.Message);
                            // If nothing was ever cached this is null too, and the text check
                            // below skips parsing.
                            kmlStr = LoadKMLFromCache(kmlUrl);
                        }
                    }
                    else
                    {
                        Logger.Debug("LoadKML 6");
                        kmlStr = LoadKMLFromCache(kmlUrl);
                    }
                    Logger.Debug("LoadKML 7 " + (kmlStr != null).ToString());

                    if (!string.IsNullOrWhiteSpace(kmlStr))
                    {
                        Logger.Debug("LoadKML 8");
                        var parser = new Parser();
                        parser.ParseString(kmlStr, false);
                        Logger.Debug("LoadKML 9");
                        var kml = parser.Root as Kml;
                        // The KmlFile wraps the same parsed root so StyleResolver in LineString
                        // can look up shared styles that placemarks reference.
                        var kmlFile = KmlFile.Create(parser.Root, false);
                        // Flatten walks the whole element tree, so placemarks nested in folders or
                        // documents at any depth are included.
                        var placemarks = kml.Flatten().OfType<Placemark>().ToArray();
                        Logger.Debug("LoadKML 10");
                        var lineStrings = new List<LineString>();
                        Logger.Debug("LoadKML 11");

                        foreach (var placemark in placemarks)
                        {
                            if (placemark != null && placemark.Geometry != null)
                            {
                                if (placemark.Geometry is SharpKml.Dom.LineString)
                                {
                                    lineStrings.Add(new LineString(kmlFile, placemark));
                                }
                                else if (placemark.Geometry is SharpKml.Dom.MultipleGeometry)
                                {
                                    var mg = placemark.Geometry as SharpKml.Dom.MultipleGeometry;
                                    if (mg.Geometry != null)
                                    {
                                        // Only LineString members are kept; other geometry kinds
                                        // in the group are ignored, and every kept line takes the
                                        // placemark's style.
                                        foreach (var geometry in mg.Geometry)
                                        {
                                            if (geometry is SharpKml.Dom.LineString)
                                            {
                                                var ls = geometry as SharpKml.Dom.LineString;
                                                lineStrings.Add(new LineString(kmlFile, placemark, ls));
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // The result is filled only after the whole document is processed, so an
                        // exception partway through still returns an empty list.
                        result.AddRange(lineStrings);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            return result;
        }

        /// <summary>
        /// A non-success status throws from EnsureSuccessStatusCode, and the caller turns that into
        /// a cache read. Nothing is written unless the body was read.
        /// </summary>
        private static async Task<string> DownloadKML(string kmlURL)
        {
            string kmlStr = null;
            var client = new HttpClient();
            var response = await client.GetAsync(kmlURL);
            response.EnsureSuccessStatusCode();
            kmlStr = await response.Content.ReadAsStringAsync();
            var cachePath = Services.Files.CachePathFromUrl(kmlURL);
            Services.FileIOSync.WriteAllText(cachePath, kmlStr);
            // The timestamp is written after the text, so a failed text write leaves the old
            // timestamp and the old cache in place.
            SetDownloadKMLDate(kmlURL);
            return kmlStr;
        }

        private static string LoadKMLFromCache(string kmlURL)
        {
            string kmlStr = null;
            var cachePath = Services.Files.CachePathFromUrl(kmlURL);
            if(Services.FileIOSync.FileExists(cachePath))
            {
                kmlStr = Services.FileIOSync.ReadAllText(cachePath);
            }
            return kmlStr;
        }

        /// <summary>
        /// Both files must exist. A timestamp alone, with no cached text, would otherwise suppress
        /// downloads for three hours with nothing to parse.
        /// </summary>
        private static DateTime GetDownloadKMLDate(string kmlURL)
        {
            // The timestamp lives under the kmls directory, named by the URL hash, apart from the
            // cache path derived by Files.
            var dateFile = Path.Combine(DIR_KMLS, Cryptography.Hash(kmlURL) + ".date");
            var cachePath = Services.Files.CachePathFromUrl(kmlURL);

            if (Services.FileIOSync.FileExists(dateFile) && Services.FileIOSync.FileExists(cachePath))
            {
                return JsonConvert.DeserializeObject<DateTime>(Services.FileIOSync.ReadAllText(dateFile));
            }

            return new DateTime(1L);
        }

        private static void SetDownloadKMLDate(string kmlURL)
        {
            var dateFile = Path.Combine(DIR_KMLS, Cryptography.Hash(kmlURL) + ".date");
            // Stored as UTC JSON, matching the DateTime.UtcNow subtraction in LoadKmlAsync.
            Services.FileIOSync.WriteAllText(dateFile, JsonConvert.SerializeObject(DateTime.UtcNow));
        }
    }
}
