/*
 * Read-only view of a map point: X and Y coordinates, a Count, and marker id and type numbers.
 */
using GoogleMaps.Net.Clustering.Data.Geometry;

namespace GoogleMaps.Net.Clustering.Data.Geometry
{
    public interface IMapPoint
    {
        double X { get; }
        double Y { get; }
        int Count { get; }
        int MarkerId { get; }
        int MarkerType { get; }
    }
}
