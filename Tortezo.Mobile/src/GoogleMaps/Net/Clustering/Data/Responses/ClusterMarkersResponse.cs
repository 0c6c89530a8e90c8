// Stand-in for the clustering library's ClusterMarkersResponse (only its interfaces are in the
// repo): the markers of one query.
using System.Collections.Generic;
using GoogleMaps.Net.Clustering.Data.Geometry;

namespace GoogleMaps.Net.Clustering.Data.Responses
{
    public class ClusterMarkersResponse
    {
        /// <summary>
        /// Single points and clusters; never null.
        /// </summary>
        public IList<MapPoint> Markers { get; set; }
    }
}
