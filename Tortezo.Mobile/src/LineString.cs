/*
 * A map polyline model built from SharpKml geometry. Coordinates are copied into Coordinate
 * objects, and the line colour and width come from the placemark's resolved style. When the style
 * gives no value, the line is red with width 5. The two SharpKml constructors differ only in where
 * the source line comes from.
 */
using System.Collections.Generic;
using System.Linq;

namespace Tortezo.Mobile
{
    public class LineString
    {
        public LineString()
        {
            Coordinates = new List<Coordinate>();
            Color = Xamarin.Forms.Color.Red;
            Width = 5;
        }

        /// <summary>
        /// The placemark's Geometry must be a SharpKml LineString. KmlParser calls this only after
        /// checking that.
        /// </summary>
        public LineString(SharpKml.Engine.KmlFile kmlFile, SharpKml.Dom.Placemark placemark) : this()
        {
            var ls = placemark.Geometry as SharpKml.Dom.LineString;
            Coordinates.AddRange(ls.Coordinates.Select(c => new Coordinate() { Latitude = c.Latitude, Longitude = c.Longitude, Altitude = c.Altitude }));

            // The style is resolved for the placemark as a whole, including styles it references
            // in the file.
            var style = SharpKml.Engine.StyleResolver.CreateResolvedStyle(placemark, kmlFile);

            if (style != null && style.Line != null)
            {
                if (style.Line.Color.HasValue)
                {
                    var color = style.Line.Color.Value;
                    // The KML colour is copied channel by channel, alpha included.
                    Color = Xamarin.Forms.Color.FromRgba(color.Red, color.Green, color.Blue, color.Alpha);
                }

                if (style.Line.Width.HasValue)
                {
                    Width = style.Line.Width.Value;
                }
            }
        }

        /// <summary>
        /// Used for the LineString members of a MultipleGeometry. The coordinates come from ls, and
        /// the style still comes from the owning placemark.
        /// </summary>
        public LineString(SharpKml.Engine.KmlFile kmlFile, SharpKml.Dom.Placemark placemark, SharpKml.Dom.LineString ls) : this()
        {
            Coordinates.AddRange(ls.Coordinates.Select(c => new Coordinate() { Latitude = c.Latitude, Longitude = c.Longitude, Altitude = c.Altitude }));

            var style = SharpKml.Engine.StyleResolver.CreateResolvedStyle(placemark, kmlFile);

            if (style != null && style.Line != null)
            {
                if (style.Line.Color.HasValue)
                {
                    var color = style.Line.Color.Value;
                    Color = Xamarin.Forms.Color.FromRgba(color.Red, color.Green, color.Blue, color.Alpha);
                }

                if (style.Line.Width.HasValue)
                {
                    Width = style.Line.Width.Value;
                }
            }
        }

        public Xamarin.Forms.Color Color { get; set; }

        public double Width { get; set; }

        public List<Coordinate> Coordinates { get; set; }

        public bool Clickable { get; set; }
    }

    public class Coordinate
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        /// <summary>
        /// Copied as is from the source coordinate, so it is null when that coordinate has no
        /// altitude.
        /// </summary>
        public double? Altitude { get; set; }
    }
}
