// Stand-in for SharpKml.Dom.StyleSelector, Style, StyleMapCollection and LineStyle (package not
// served here): the style parts read from KML (line colour and width only).
using System;
using System.Collections.Generic;
using SharpKml.Base;

namespace SharpKml.Dom
{
    public abstract class StyleSelector : Element
    {
    }

    public class Style : StyleSelector
    {
        /// <summary>
        /// Null when the style has no LineStyle.
        /// </summary>
        public LineStyle Line { get; set; }

        internal override IEnumerable<Element> GetChildren()
        {
            if (Line != null)
            {
                yield return Line;
            }
        }
    }

    public class LineStyle : Element
    {
        public Color32? Color { get; set; }

        public double? Width { get; set; }
    }

    /// <summary>
    /// KML's StyleMap: style per state ("normal", "highlight").
    /// </summary>
    internal class StyleMap : StyleSelector
    {
        internal List<StyleMapPair> Pairs { get; } = new List<StyleMapPair>();

        internal override IEnumerable<Element> GetChildren()
        {
            return Pairs;
        }
    }

    /// <summary>
    /// One Pair of a StyleMap: its key and either a styleUrl or an inline style.
    /// </summary>
    internal class StyleMapPair : Element
    {
        internal string Key { get; set; }

        internal Uri StyleUrl { get; set; }

        internal StyleSelector Selector { get; set; }

        internal override IEnumerable<Element> GetChildren()
        {
            if (Selector != null)
            {
                yield return Selector;
            }
        }
    }
}
