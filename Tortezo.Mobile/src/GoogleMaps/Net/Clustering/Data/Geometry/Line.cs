// Stand-in for the clustering library's Line (only its interfaces are in the repo): one segment
// of the clustering grid, from (X1, Y1) to (X2, Y2), X longitude and Y latitude.
namespace GoogleMaps.Net.Clustering.Data.Geometry
{
    public class Line
    {
        public double X1 { get; set; }
        public double Y1 { get; set; }
        public double X2 { get; set; }
        public double Y2 { get; set; }
    }
}
