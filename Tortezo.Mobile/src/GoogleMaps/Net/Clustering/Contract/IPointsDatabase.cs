/*
 * Supplies a list of MapPoint values through its single method, GetPoints.
 */
using GoogleMaps.Net.Clustering.Data.Geometry;
using System.Collections.Generic;

namespace GoogleMaps.Net.Clustering.Contract
{
    public interface IPointsDatabase
    {
        IList<MapPoint> GetPoints();
    }
}
