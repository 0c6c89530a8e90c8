// Stand-in for Xamarin.Forms.Maps.Position (package not served here): a latitude/longitude pair.
namespace Xamarin.Forms.Maps
{
    /// <summary>
    /// Latitude kept within -90..90 and longitude within -180..180 degrees.
    /// </summary>
    public struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = System.Math.Min(System.Math.Max(latitude, -90.0), 90.0);
            Longitude = System.Math.Min(System.Math.Max(longitude, -180.0), 180.0);
        }

        public double Latitude { get; }

        public double Longitude { get; }
    }
}
