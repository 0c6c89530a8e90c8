/*
 * Shared numeric constants for the clustering geometry code: Epsilon 1e-10 and Round 6.
 */
namespace GoogleMaps.Net.Clustering.Data.Geometry
{
    internal static class Numbers
    {
        public const double Epsilon = 1e-10;
        public const int Round = 6;
    }
}
