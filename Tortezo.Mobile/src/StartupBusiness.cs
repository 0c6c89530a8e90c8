/*
 * Fetches the published app archive from the remote API and loads the app description from disk.
 * DownloadAppAsync keeps three per-app files: the local download time, a server date token from
 * the response header, and the stable version. These decide whether the request can be skipped,
 * and the token is sent back as the date query. The server answers 204 when nothing changed. On
 * success the archive replaces the output directory. LoadAppFromFileAsync then deserializes the
 * app JSON and can apply its bar colours.
 */
using Tortezo.Mobile.Components;
using static Tortezo.Mobile.Services;
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public static class StartupBusiness
    {
        public static string StudioHostName = "builder-api.example";	
		public static string Scheme = "https";

        /// <summary>
        /// Base paths only; the app id and an extension are appended per app, e.g. "update" + id +
        /// ".date".
        /// </summary>
        private static string LastDownloadMobileDateFile = Path.Combine(Files.AppDirectory, "update");
        private static string LastDownloadServerDateFile = Path.Combine(Files.AppDirectory, "update_server");
        private static string StableVersionFile = Path.Combine(Files.AppDirectory, "version");
        private static IFileIOSync _fileIO => Services.FileIOSync;

        /// <summary>
        /// Returns true when the app is up to date, skipped or freshly extracted. It returns false
        /// only for a status that is neither success nor 204. Network and file exceptions propagate
        /// to the caller.
        /// </summary>
        public static async Task<bool> DownloadAppAsync(Guid appId, Channel channel, int version, bool forceUpdate, TimeSpan updateDelay, string outputDir)
        {
            var lastDownloadMobileDateFile = LastDownloadMobileDateFile +appId.ToString()+".date";
            var lastDownloadServerDateFile = LastDownloadServerDateFile+appId.ToString()+".date";
            var stableVersionFile = StableVersionFile+appId.ToString()+".ver";

            DateTime localDate = DateTime.MinValue;
            // -1 marks "never downloaded" and is sent as date=-1.
            var serverDate = -1L;

            if (_fileIO.FileExists(lastDownloadMobileDateFile))
            {
                localDate = JsonConvert.DeserializeObject<DateTime>(_fileIO.ReadAllText(lastDownloadMobileDateFile));
                // Read only when the mobile date file exists; both files are always written
                // together after a successful download.
                serverDate = JsonConvert.DeserializeObject<long>(_fileIO.ReadAllText(lastDownloadServerDateFile));
            }

            // Skipping applies only to the stable channel after at least one download. Example:
            // with an updateDelay of 6h and a download 2h ago, it returns true without any
            // request.
            if (channel == Channel.Stable && _fileIO.FileExists(lastDownloadMobileDateFile))
            {
                var currentVersion = 0;
                if (_fileIO.FileExists(stableVersionFile))
                    currentVersion = int.Parse(_fileIO.ReadAllText(stableVersionFile));

                // forceUpdate alone does not bypass the delay. Example: stored version 3,
                // requested 4 and forceUpdate true make the condition false, so the request is
                // made. With equal versions the delay still applies.
                if (!(forceUpdate && currentVersion != version)) // force update only if version have changed
                {
                    try
                    {
                        if (DateTime.UtcNow - localDate < updateDelay)
                        {
                            return true;
                        }
                    }
                    catch (Exception) { }
                }
            }

            var appDownloaded = true;

            using (var client = new HttpClient())
            {
                string versionStr = string.Empty;
                string channelStr = channel.ToString().ToLower();

                // A version is pinned only for stable with a positive number; otherwise the latest
                // archive is asked for.
                if (channel == Channel.Stable && version > 0)
                {
                    versionStr = version.ToString();
                }
                else
                {
                    versionStr = "last";
                }

                // Example path: applications/{id}/archives/stable/4?date=-1.
                var uri = $"{Scheme}://{StudioHostName}/api/v2/applications/{appId}/archives/{channelStr}/{versionStr}?date={serverDate}";

                Logger.Log(LogLevel.Info, "Requesting " + uri);

                var response = await client.GetAsync(uri);
                // The stored dates are left untouched here, so the local delay window is not
                // renewed.
                if (response.StatusCode == System.Net.HttpStatusCode.NoContent)
                {
                    return true;
                }

                if (response.IsSuccessStatusCode)
                {
                    var archivePath = Path.Combine(Files.TempDirectory, "app.archive");

                    // GetValues throws if the header is absent, before anything is written.
                    var sdate = Convert.ToInt64(response.Headers.GetValues("X-tortezo-date").First());

                    var archiveBytes = await response.Content.ReadAsByteArrayAsync();
                    _fileIO.WriteAllBytes(archivePath, archiveBytes);
                    // The old directory is deleted first, so files dropped from the new archive do
                    // not linger.
                    if (_fileIO.DirectoryExists(outputDir))
                        _fileIO.DeleteDirectory(outputDir, true);
                    _fileIO.ExtractZip(archivePath, outputDir);
                    _fileIO.DeleteFile(archivePath);

                    // store last download date
                    _fileIO.WriteAllText(lastDownloadMobileDateFile, JsonConvert.SerializeObject(DateTime.UtcNow));
                    // These are written only after extraction succeeds, so a failure keeps the
                    // previous state. The version is stored even when "last" was requested.
                    _fileIO.WriteAllText(lastDownloadServerDateFile, JsonConvert.SerializeObject(sdate));
                    _fileIO.WriteAllText(stableVersionFile, version.ToString());
                    Logger.Log(LogLevel.Info, "Requested " + uri);
                    return true;
                }

                appDownloaded = false;
            }

            return appDownloaded;
        }

        /// <summary>
        /// Deserialization runs on the thread pool. Empty file text throws rather than returning
        /// null.
        /// </summary>
        public static async Task<Tortezo.Mobile.Components.Application> LoadAppFromFileAsync(string appJsonFile, bool setBarColor = true)
        {
            var appJson = _fileIO.ReadAllText(appJsonFile);
            if (!string.IsNullOrEmpty(appJson))
            {
                var app = await Task.Run(() => {
                    return Newtonsoft.Json.JsonConvert.DeserializeObject<Tortezo.Mobile.Components.Application>(
                        appJson,
                        new PropertiesJsonConverter()
                    );
                });

                // Each colour is parsed separately and its errors are swallowed, so one bad hex
                // value keeps the other colour and the app still loads.
                if (setBarColor)
                {
                    try
                    {
                        TortezoMobile.BarTextColor = Color.FromHex(app.BarTextColor);
                    }
                    catch (Exception) { }

                    try
                    {
                        TortezoMobile.BarBackgroundColor = Color.FromHex(app.BarBackgroundColor);
                    }
                    catch (Exception) { }
                }

                return app;
            }
            else
                throw new Exception("app vide");
        }
    }
}
