// Stand-in for SharpKml.Dom.Element (package not served here): base of every KML object read.
using System.Collections.Generic;
using System.Linq;

namespace SharpKml.Dom
{
    public abstract class Element
    {
        /// <summary>
        /// The id attribute, or null.
        /// </summary>
        internal string Id { get; set; }

        /// <summary>
        /// Direct children, walked by Flatten.
        /// </summary>
        internal virtual IEnumerable<Element> GetChildren()
        {
            return Enumerable.Empty<Element>();
        }
    }
}
