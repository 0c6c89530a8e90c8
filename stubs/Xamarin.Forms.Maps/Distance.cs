// Stand-in for Xamarin.Forms.Maps.Distance (package not served here): a length in meters.
namespace Xamarin.Forms.Maps
{
    public struct Distance
    {
        public Distance(double meters)
        {
            Meters = meters;
        }

        public double Meters { get; }

        public static Distance FromKilometers(double kilometers)
        {
            return new Distance(kilometers * 1000);
        }
    }
}
