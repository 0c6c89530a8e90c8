// Stand-in for the Android host: Xamarin.Essentials' geolocation, which the package's own build
// cannot give off a device.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Geolocation
    {
        public static Task<Location> GetLocationAsync(GeolocationRequest request)
        {
            return Task.FromResult<Location>(null);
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
