// Stand-in for the clustering library's GetMarkersParams (only its interfaces are in the repo):
// the viewport, zoom and point set of one marker query.
namespace GoogleMaps.Net.Clustering.Data.Params
{
    public class GetMarkersParams
    {
        public double NorthEastLatitude { get; set; }
        public double NorthEastLongitude { get; set; }
        public double SouthWestLatitude { get; set; }
        public double SouthWestLongitude { get; set; }

        /// <summary>
        /// 0 shows the whole world; each level halves the span.
        /// </summary>
        public int ZoomLevel { get; set; }

        /// <summary>
        /// Key of the stored point set in the point collection.
        /// </summary>
        public string PointType { get; set; }
    }
}
