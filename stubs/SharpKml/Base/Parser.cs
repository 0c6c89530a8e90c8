// Stand-in for SharpKml.Base.Parser (package not served here): reads a KML string with
// System.Xml.Linq, matching elements by local name whatever their namespace. Read: kml, Document,
// Folder, Placemark, styleUrl, Style/LineStyle (color, width), StyleMap (Pair key/styleUrl/Style),
// LineString/coordinates and MultiGeometry; anything else is skipped.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using SharpKml.Dom;

namespace SharpKml.Base
{
    public class Parser
    {
        /// <summary>
        /// The element read from the document root (a Kml for a kml file), or null when the root
        /// is not one this reader knows.
        /// </summary>
        public Element Root { get; private set; }

        /// <summary>
        /// Elements are matched by local name either way, so namespaces changes nothing here.
        /// Malformed XML throws the XmlException of XDocument.Parse.
        /// </summary>
        public void ParseString(string xml, bool namespaces)
        {
            var document = XDocument.Parse(xml);
            Root = ReadElement(document.Root);
        }

        static Element ReadElement(XElement x)
        {
            switch (x.Name.LocalName)
            {
                case "kml":
                    return new Kml
                    {
                        Id = IdOf(x),
                        Feature = x.Elements().Select(ReadElement).OfType<Feature>().FirstOrDefault()
                    };
                case "Document":
                case "Folder":
                    var container = new Container();
                    var containerChildren = ReadFeature(x, container);
                    container.Features.AddRange(containerChildren.OfType<Feature>());
                    return container;
                case "Placemark":
                    var placemark = new Placemark();
                    var placemarkChildren = ReadFeature(x, placemark);
                    placemark.Geometry = placemarkChildren.OfType<Geometry>().FirstOrDefault();
                    return placemark;
                case "LineString":
                    var lineString = new LineString { Id = IdOf(x) };
                    lineString.Coordinates.AddRange(ReadCoordinates(Child(x, "coordinates")?.Value));
                    return lineString;
                case "MultiGeometry":
                    var multipleGeometry = new MultipleGeometry { Id = IdOf(x) };
                    multipleGeometry.Geometry.AddRange(x.Elements().Select(ReadElement).OfType<Geometry>());
                    return multipleGeometry;
                case "Style":
                    var lineStyle = Child(x, "LineStyle");
                    return new Style
                    {
                        Id = IdOf(x),
                        Line = lineStyle == null ? null : new LineStyle
                        {
                            Id = IdOf(lineStyle),
                            Color = Color32.Parse(Child(lineStyle, "color")?.Value),
                            Width = ReadDouble(Child(lineStyle, "width")?.Value)
                        }
                    };
                case "StyleMap":
                    var styleMap = new StyleMap { Id = IdOf(x) };
                    styleMap.Pairs.AddRange(x.Elements().Where(e => e.Name.LocalName == "Pair").Select(p => new StyleMapPair
                    {
                        Id = IdOf(p),
                        Key = Child(p, "key")?.Value.Trim(),
                        StyleUrl = ReadUri(Child(p, "styleUrl")?.Value),
                        Selector = p.Elements().Select(ReadElement).OfType<StyleSelector>().FirstOrDefault()
                    }));
                    return styleMap;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Reads the id, styleUrl and styles of a feature; returns all its child elements read,
        /// so each is read once.
        /// </summary>
        static Element[] ReadFeature(XElement x, Feature feature)
        {
            var children = x.Elements().Select(ReadElement).Where(e => e != null).ToArray();
            feature.Id = IdOf(x);
            feature.StyleUrl = ReadUri(Child(x, "styleUrl")?.Value);
            feature.Styles.AddRange(children.OfType<StyleSelector>());
            return children;
        }

        /// <summary>
        /// Tuples "lon,lat[,alt]" separated by white space; spaces around commas are allowed and
        /// a tuple without two numbers is skipped.
        /// </summary>
        static Vector[] ReadCoordinates(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return new Vector[0];
            }
            var tuples = Regex.Replace(text, @"\s*,\s*", ",").Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            return tuples.Select(t => t.Split(',').Select(ReadDouble).ToArray())
                .Where(v => v.Length >= 2 && v[0].HasValue && v[1].HasValue)
                .Select(v => new Vector(v[1].Value, v[0].Value, v.Length > 2 ? v[2] : null))
                .ToArray();
        }

        static XElement Child(XElement x, string localName)
        {
            return x.Elements().FirstOrDefault(e => e.Name.LocalName == localName);
        }

        static string IdOf(XElement x)
        {
            return x.Attributes().FirstOrDefault(a => a.Name.LocalName == "id")?.Value;
        }

        static double? ReadDouble(string text)
        {
            double value;
            if (text != null && double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return null;
        }

        static Uri ReadUri(string text)
        {
            Uri uri;
            if (!string.IsNullOrWhiteSpace(text) && Uri.TryCreate(text.Trim(), UriKind.RelativeOrAbsolute, out uri))
            {
                return uri;
            }
            return null;
        }
    }
}
