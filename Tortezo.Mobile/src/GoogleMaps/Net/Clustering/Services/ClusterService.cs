// Stand-in for the clustering library's ClusterService (only its interfaces are in the repo):
// markers for a viewport from the points stored in a point collection, by grid clustering.
using System.Linq;
using GoogleMaps.Net.Clustering.Algorithm;
using GoogleMaps.Net.Clustering.Data.Params;
using GoogleMaps.Net.Clustering.Data.Responses;
using GoogleMaps.Net.Clustering.Infrastructure;

namespace GoogleMaps.Net.Clustering.Services
{
    public class ClusterService : IClusterService
    {
        readonly IPointCollection _pointCollection;

        public ClusterService(IPointCollection pointCollection)
        {
            _pointCollection = pointCollection;
        }

        /// <summary>
        /// Clusters the points stored under getParams.PointType; none stored gives no markers.
        /// Markers of cells on the viewport's edge may lie just outside it.
        /// </summary>
        public ClusterMarkersResponse GetClusterMarkers(GetMarkersParams getParams)
        {
            var points = _pointCollection.Get(getParams.PointType);
            return new ClusterMarkersResponse
            {
                Markers = new GridCluster(points, getParams).RunCluster()
            };
        }

        /// <summary>
        /// The first stored point whose MarkerId is uid.
        /// </summary>
        public MarkerInfoResponse GetMarkerInfo(int uid, string pointType = null)
        {
            return new MarkerInfoResponse
            {
                Marker = _pointCollection.Get(pointType).FirstOrDefault(p => p.MarkerId == uid)
            };
        }
    }
}
