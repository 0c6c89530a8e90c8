// Stand-in for Xamarin.Forms.Maps.MapSpan (package not served here): a centre and the degrees it spans.
using System;

namespace Xamarin.Forms.Maps
{
    public class MapSpan
    {
        /// <summary>
        /// Earth's circumference in kilometers, for turning a radius into degrees.
        /// </summary>
        const double EarthCircumferenceKm = 40030.1736;

        public MapSpan(Position center, double latitudeDegrees, double longitudeDegrees)
        {
            Center = center;
            LatitudeDegrees = latitudeDegrees;
            LongitudeDegrees = longitudeDegrees;
        }

        public Position Center { get; }

        public double LatitudeDegrees { get; }

        public double LongitudeDegrees { get; }

        /// <summary>
        /// Span of twice the radius on each axis; a degree of longitude shrinks with cos(latitude).
        /// e.g. 10 km at the equator gives about 0.18 degrees both ways.
        /// </summary>
        public static MapSpan FromCenterAndRadius(Position center, Distance radius)
        {
            double km = radius.Meters / 1000;
            double latitudeDegrees = 2 * km / EarthCircumferenceKm * 360;
            double longitudeDegrees = 2 * km / (EarthCircumferenceKm * Math.Cos(center.Latitude * Math.PI / 180)) * 360;
            return new MapSpan(center, latitudeDegrees, longitudeDegrees);
        }
    }
}
