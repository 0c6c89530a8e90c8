// Stand-in for SharpKml.Dom.Kml (package not served here): the kml root element.
using System.Collections.Generic;

namespace SharpKml.Dom
{
    public class Kml : Element
    {
        /// <summary>
        /// The root feature (a Document, Folder or Placemark), or null.
        /// </summary>
        internal Feature Feature { get; set; }

        internal override IEnumerable<Element> GetChildren()
        {
            if (Feature != null)
            {
                yield return Feature;
            }
        }
    }
}
