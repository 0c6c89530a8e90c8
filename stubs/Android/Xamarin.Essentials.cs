// Stand-in for the Android host: Xamarin.Essentials' geolocation, which the package's own build
// cannot give off a device.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Geolocation
    {
        /// <summary>
        /// The phone's last GPS fix; null when it has none.
        /// </summary>
        public static Task<Location> GetLocationAsync(GeolocationRequest request)
        {
            var manager = (Android.Locations.LocationManager)Android.App.Application.Context?.GetSystemService(Android.Content.Context.LocationService);
            var fix = manager?.GetLastKnownLocation(Android.Locations.LocationManager.GpsProvider);
            if (fix == null)
                return Task.FromResult<Location>(null);
            return Task.FromResult(new Location
            {
                Latitude = fix.Latitude,
                Longitude = fix.Longitude,
                Accuracy = fix.Accuracy,
                Altitude = fix.Altitude,
                Speed = fix.Speed
            });
        }
    }

    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy)
        {
        }
    }

    public enum GeolocationAccuracy
    {
        High = 4
    }

    /// <summary>
    /// A position; the optional values are null when unknown.
    /// </summary>
    public class Location
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public double? Accuracy { get; set; }

        public double? Altitude { get; set; }

        public double? Speed { get; set; }
    }
}
