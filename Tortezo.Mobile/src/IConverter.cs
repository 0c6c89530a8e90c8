/*
 * Converts a Json.NET JToken into an object of the requested Type.
 */
using Newtonsoft.Json.Linq;
using System;

namespace Tortezo.Mobile
{
    public interface IConverter
    {
        object ConvertJToken(Type type, JToken token);
    }
}
