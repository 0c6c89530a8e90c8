using System;

namespace Tortezo.Mobile
{
    /// <summary>
    /// A device or map position; Latitude and Longitude in degrees, Accuracy and Altitude in
    /// metres, Speed in metres per second.
    /// </summary>
    public class TortezoPosition
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Accuracy { get; set; }
        public double Altitude { get; set; }
        public double AltitudeAccuracy { get; set; }
        public double Heading { get; set; }
        public double Speed { get; set; }

        /// <summary>
        /// Great-circle distance (haversine) on a 6371 km Earth. For example Paris to Lyon gives
        /// about 392 km.
        /// </summary>
        public static double DistanceInKM(double lat1, double lon1, double lat2, double lon2)
        {
            double dLat = ToRadians(lat2 - lat1);
            double dLon = ToRadians(lon2 - lon1);
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                       Math.Cos(ToRadians(lat1)) * Math.Cos(ToRadians(lat2)) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return 6371 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180;
        }
    }
}
