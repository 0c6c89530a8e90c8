// Stand-in for SharpKml.Dom.Geometry, LineString and MultipleGeometry (package not served here):
// the geometries read from KML.
using System.Collections.Generic;
using SharpKml.Base;

namespace SharpKml.Dom
{
    public abstract class Geometry : Element
    {
    }

    public class LineString : Geometry
    {
        public List<Vector> Coordinates { get; } = new List<Vector>();
    }

    /// <summary>
    /// KML's MultiGeometry.
    /// </summary>
    public class MultipleGeometry : Geometry
    {
        public List<Geometry> Geometry { get; } = new List<Geometry>();

        internal override IEnumerable<Element> GetChildren()
        {
            return Geometry;
        }
    }
}
