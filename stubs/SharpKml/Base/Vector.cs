// Stand-in for SharpKml.Base.Vector (package not served here): one KML coordinate.
namespace SharpKml.Base
{
    public class Vector
    {
        public Vector(double latitude, double longitude, double? altitude)
        {
            Latitude = latitude;
            Longitude = longitude;
            Altitude = altitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }

        /// <summary>
        /// Null when the tuple had no third value.
        /// </summary>
        public double? Altitude { get; }
    }
}
