// Stand-in for SharpKml.Dom.Placemark (package not served here): a feature with one geometry.
using System.Collections.Generic;

namespace SharpKml.Dom
{
    public class Placemark : Feature
    {
        /// <summary>
        /// A LineString or MultipleGeometry; null for any other geometry (not read).
        /// </summary>
        public Geometry Geometry { get; set; }

        internal override IEnumerable<Element> GetChildren()
        {
            foreach (var style in Styles)
            {
                yield return style;
            }
            if (Geometry != null)
            {
                yield return Geometry;
            }
        }
    }
}
