/*
 * Grid clustering contract: RunCluster yields map points, and GetPolyLines yields Line values.
 */
using GoogleMaps.Net.Clustering.Data.Geometry;
using System.Collections.Generic;

namespace GoogleMaps.Net.Clustering.Algorithm
{
    internal interface IGridCluster
    {
        IList<MapPoint> RunCluster();
        IList<Line> GetPolyLines();
    }
}
