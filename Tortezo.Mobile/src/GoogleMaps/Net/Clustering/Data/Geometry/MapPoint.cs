// Stand-in for the clustering library's MapPoint (only its interfaces are in the repo): a stored
// point, or a marker the grid clustering returns.
using System.Collections.Generic;

namespace GoogleMaps.Net.Clustering.Data.Geometry
{
    /// <summary>
    /// X is the longitude and Y the latitude; Long and Lat are the same two values.
    /// </summary>
    public class MapPoint : IMapPoint
    {
        public double X { get; set; }
        public double Y { get; set; }

        public double Lat { get { return Y; } set { Y = value; } }
        public double Long { get { return X; } set { X = value; } }

        /// <summary>
        /// 1 for a single point, the number of members for a cluster; unset on stored points.
        /// </summary>
        public int Count { get; set; }
        public int MarkerId { get; set; }
        public int MarkerType { get; set; }

        /// <summary>
        /// The caller's object for a stored point and a single marker; null on a cluster.
        /// </summary>
        public object Context { get; set; }

        /// <summary>
        /// The stored points of a cluster; null on a single marker.
        /// </summary>
        public IList<MapPoint> Points { get; set; }

        /// <summary>
        /// Bounding box of the members (the point itself for a single marker).
        /// </summary>
        public double MinLat { get; set; }
        public double MaxLat { get; set; }
        public double MinLng { get; set; }
        public double MaxLng { get; set; }
    }
}
