// Stand-in for the clustering library's MarkerInfoResponse (only its interfaces are in the repo):
// the stored point asked for by id.
using GoogleMaps.Net.Clustering.Data.Geometry;

namespace GoogleMaps.Net.Clustering.Data.Responses
{
    public class MarkerInfoResponse
    {
        /// <summary>
        /// Null when no stored point has the id.
        /// </summary>
        public MapPoint Marker { get; set; }
    }
}
