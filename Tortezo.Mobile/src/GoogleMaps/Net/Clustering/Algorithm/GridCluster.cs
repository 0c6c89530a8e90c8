// Stand-in for the clustering library's grid clustering (only its interfaces are in the repo):
// the world is cut into square cells of a size set by the zoom, and the stored points of each cell
// that meets the viewport become one marker.
using System;
using System.Collections.Generic;
using System.Linq;
using GoogleMaps.Net.Clustering.Data.Geometry;
using GoogleMaps.Net.Clustering.Data.Params;

namespace GoogleMaps.Net.Clustering.Algorithm
{
    internal class GridCluster : IGridCluster
    {
        /// <summary>
        /// Cells across the span of one zoom level (360 / 2^zoom degrees), e.g. zoom 8 gives cells
        /// of 1.40625 / 6, about 0.23 degrees.
        /// </summary>
        const int CellsPerZoomSpan = 6;

        /// <summary>
        /// The zoom is kept within 0..MaxZoom, so a zero or huge span still gives a grid.
        /// </summary>
        const int MaxZoom = 21;

        readonly IList<MapPoint> _points;
        readonly GetMarkersParams _params;
        readonly double _cellSize;

        public GridCluster(IList<MapPoint> points, GetMarkersParams getParams)
        {
            _points = points;
            _params = getParams;
            int zoom = Math.Min(Math.Max(getParams.ZoomLevel, 0), MaxZoom);
            _cellSize = 360.0 / Math.Pow(2, zoom) / CellsPerZoomSpan;
        }

        // Cells are counted from longitude -180 and latitude -90, so they stay in place while the
        // map pans.
        int Column(double longitude) { return (int)Math.Floor((longitude + 180) / _cellSize); }
        int Row(double latitude) { return (int)Math.Floor((latitude + 90) / _cellSize); }

        /// <summary>
        /// One marker per occupied cell meeting the viewport, in the order of the stored points: a
        /// lone point comes back with Count 1 and its Context; two or more make a cluster at their
        /// centroid (rounded to Numbers.Round decimals) with Points, the members' bounding box and
        /// no Context.
        /// </summary>
        public IList<MapPoint> RunCluster()
        {
            int minColumn = Column(_params.SouthWestLongitude), maxColumn = Column(_params.NorthEastLongitude);
            int minRow = Row(_params.SouthWestLatitude), maxRow = Row(_params.NorthEastLatitude);

            var cells = _points
                .Select(p => new { Point = p, Column = Column(p.X), Row = Row(p.Y) })
                .Where(c => minColumn <= c.Column && c.Column <= maxColumn && minRow <= c.Row && c.Row <= maxRow)
                .GroupBy(c => new { c.Column, c.Row }, c => c.Point);

            var markers = new List<MapPoint>();
            foreach (var cell in cells)
            {
                var members = cell.ToList();
                if (members.Count == 1)
                {
                    var point = members[0];
                    markers.Add(new MapPoint
                    {
                        X = point.X,
                        Y = point.Y,
                        Count = 1,
                        MarkerId = point.MarkerId,
                        MarkerType = point.MarkerType,
                        Context = point.Context,
                        MinLat = point.Y,
                        MaxLat = point.Y,
                        MinLng = point.X,
                        MaxLng = point.X
                    });
                }
                else
                {
                    markers.Add(new MapPoint
                    {
                        X = Math.Round(members.Average(p => p.X), Numbers.Round),
                        Y = Math.Round(members.Average(p => p.Y), Numbers.Round),
                        Count = members.Count,
                        Points = members,
                        MinLat = members.Min(p => p.Y),
                        MaxLat = members.Max(p => p.Y),
                        MinLng = members.Min(p => p.X),
                        MaxLng = members.Max(p => p.X)
                    });
                }
            }
            return markers;
        }

        /// <summary>
        /// The cell borders inside the viewport's cells, vertical lines first.
        /// </summary>
        public IList<Line> GetPolyLines()
        {
            int minColumn = Column(_params.SouthWestLongitude), maxColumn = Column(_params.NorthEastLongitude);
            int minRow = Row(_params.SouthWestLatitude), maxRow = Row(_params.NorthEastLatitude);
            double south = minRow * _cellSize - 90, north = (maxRow + 1) * _cellSize - 90;
            double west = minColumn * _cellSize - 180, east = (maxColumn + 1) * _cellSize - 180;

            var lines = new List<Line>();
            for (int column = minColumn; column <= maxColumn + 1; column++)
            {
                double x = column * _cellSize - 180;
                lines.Add(new Line { X1 = x, Y1 = south, X2 = x, Y2 = north });
            }
            for (int row = minRow; row <= maxRow + 1; row++)
            {
                double y = row * _cellSize - 90;
                lines.Add(new Line { X1 = west, Y1 = y, X2 = east, Y2 = y });
            }
            return lines;
        }
    }
}
