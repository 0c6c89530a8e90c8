// Stand-in for SharpKml.Engine.StyleResolver (package not served here): the style a feature is
// drawn with, from its styleUrl (a shared Style, or a StyleMap's "normal" pair) with its inline
// styles on top. Only references inside the same file ("#id") are followed.
using System;
using System.Linq;
using SharpKml.Dom;

namespace SharpKml.Engine
{
    public static class StyleResolver
    {
        /// <summary>
        /// How many styleUrl hops are followed, so a reference loop ends.
        /// </summary>
        const int MaxDepth = 10;

        /// <summary>
        /// Never null; its Line is null when nothing gives a LineStyle.
        /// </summary>
        public static Style CreateResolvedStyle(Feature feature, KmlFile file)
        {
            var result = new Style();
            Merge(result, feature.StyleUrl, file, 0);
            foreach (var selector in feature.Styles)
            {
                Merge(result, selector, file, 0);
            }
            return result;
        }

        static void Merge(Style result, Uri styleUrl, KmlFile file, int depth)
        {
            if (styleUrl == null || depth > MaxDepth)
            {
                return;
            }
            var text = styleUrl.OriginalString;
            var hash = text.IndexOf('#');
            if (hash < 0)
            {
                return;
            }
            Merge(result, file.FindObject(text.Substring(hash + 1)) as StyleSelector, file, depth + 1);
        }

        static void Merge(Style result, StyleSelector selector, KmlFile file, int depth)
        {
            if (selector is Style style)
            {
                if (style.Line != null)
                {
                    if (result.Line == null)
                    {
                        result.Line = new LineStyle();
                    }
                    if (style.Line.Color.HasValue)
                    {
                        result.Line.Color = style.Line.Color;
                    }
                    if (style.Line.Width.HasValue)
                    {
                        result.Line.Width = style.Line.Width;
                    }
                }
            }
            else if (selector is StyleMap styleMap)
            {
                var normal = styleMap.Pairs.FirstOrDefault(p => p.Key == "normal");
                if (normal != null)
                {
                    Merge(result, normal.StyleUrl, file, depth);
                    Merge(result, normal.Selector, file, depth);
                }
            }
        }
    }
}
