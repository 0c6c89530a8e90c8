/*
 * Holds app settings read from a JSON file shipped with the app resources, exposed through a
 * lazily loaded shared instance. The first read of Instance calls Load, and later reads return the
 * same object.
 */
using Tortezo.Mobile;
using static Tortezo.Mobile.Services;
using Files = Tortezo.Mobile.Files;
using Newtonsoft.Json;
using System.IO;

namespace DrareTra.Mobile
{
    public class Configuration
    {
        #region Instance

        private static Configuration _instance;
        public static Configuration Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Loading is synchronous, so the first access blocks on file
                    // reading and parsing.
                    Load();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Reads AppResourcesDirectory/config/config.json and replaces the shared instance, so
        /// calling it again reloads the settings. JSON keys map onto the properties below by name.
        /// </summary>
        public static void Load()
        {
            string path = Path.Combine(Files.AppResourcesDirectory, "config", "config.json");
            _instance = JsonConvert.DeserializeObject<Configuration>(FileIOSync.ReadAllText(path));
        }

        #endregion

        /// <summary>
        /// Any setting missing from the file keeps the type's default of 0.
        /// </summary>
        public double BarConversion { get; set; }
        public double BatteryMaxmVolt { get; set; }
        public double BatteryMinmVolt { get; set; }
        public int SortieRecordDelaySec { get; set; }
        public int SortieGeolocMinTime { get; set; }
        public int SortieGeolocMinDistance { get; set; }
        public double PressionMaxCXGravel { get; set; }
        public double PressionMaxVTT { get; set; }
        public double PressionMaxRoute { get; set; }
        public double PressionMinCXGravel { get; set; }
        public double PressionMinVTT { get; set; }
        public double PressionMinRoute { get; set; }
    }
}
