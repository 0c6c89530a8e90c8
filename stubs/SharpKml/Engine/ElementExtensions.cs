// Stand-in for SharpKml.Engine.ElementExtensions (package not served here): the Flatten walk.
using System.Collections.Generic;
using SharpKml.Dom;

namespace SharpKml.Engine
{
    public static class ElementExtensions
    {
        /// <summary>
        /// The element and every element below it, parents before children, in document order.
        /// </summary>
        public static IEnumerable<Element> Flatten(this Element element)
        {
            yield return element;
            foreach (var child in element.GetChildren())
            {
                foreach (var descendant in child.Flatten())
                {
                    yield return descendant;
                }
            }
        }
    }
}
