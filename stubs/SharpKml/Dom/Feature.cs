// Stand-in for SharpKml.Dom.Feature (package not served here): a Document, Folder or Placemark with
// its styleUrl and inline styles.
using System;
using System.Collections.Generic;

namespace SharpKml.Dom
{
    public abstract class Feature : Element
    {
        /// <summary>
        /// The styleUrl, e.g. "#route"; null when absent.
        /// </summary>
        public Uri StyleUrl { get; set; }

        /// <summary>
        /// Styles written inside this feature: inline ones on a Placemark, shared ones on a
        /// Document or Folder.
        /// </summary>
        public List<StyleSelector> Styles { get; } = new List<StyleSelector>();

        internal override IEnumerable<Element> GetChildren()
        {
            return Styles;
        }
    }

    /// <summary>
    /// Document or Folder: holds the features nested in it.
    /// </summary>
    internal class Container : Feature
    {
        internal List<Feature> Features { get; } = new List<Feature>();

        internal override IEnumerable<Element> GetChildren()
        {
            foreach (var style in Styles)
            {
                yield return style;
            }
            foreach (var feature in Features)
            {
                yield return feature;
            }
        }
    }
}
