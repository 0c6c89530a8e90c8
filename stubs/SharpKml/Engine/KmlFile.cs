// Stand-in for SharpKml.Engine.KmlFile (package not served here): a parsed KML tree with its
// objects indexed by id, for resolving styleUrl references.
using System;
using System.Collections.Generic;
using SharpKml.Dom;

namespace SharpKml.Engine
{
    public class KmlFile
    {
        readonly Dictionary<string, Element> _objects = new Dictionary<string, Element>();

        KmlFile()
        {
        }

        /// <summary>
        /// With duplicates false, a second element with an id already seen throws
        /// InvalidOperationException; with true, the first one keeps the id.
        /// </summary>
        public static KmlFile Create(Element root, bool duplicates)
        {
            var file = new KmlFile();
            foreach (var element in root.Flatten())
            {
                if (string.IsNullOrEmpty(element.Id))
                {
                    continue;
                }
                if (file._objects.ContainsKey(element.Id))
                {
                    if (!duplicates)
                    {
                        throw new InvalidOperationException("Duplicate id in KML: " + element.Id);
                    }
                    continue;
                }
                file._objects.Add(element.Id, element);
            }
            return file;
        }

        /// <summary>
        /// The element with this id, or null.
        /// </summary>
        internal Element FindObject(string id)
        {
            Element element;
            return id != null && _objects.TryGetValue(id, out element) ? element : null;
        }
    }
}
