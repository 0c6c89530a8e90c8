/*
 * Reads JSON objects into Property instances for Newtonsoft.Json. It takes the Name, the optional
 * Binding and the Type name, resolves the type with Type.GetType, and passes the Value token to
 * the converter that TortezoMobile.FindConverter returns for that type.
 */
using System;
using Tortezo.Mobile.Components;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Tortezo.Mobile
{
    public class PropertiesJsonConverter : JsonConverter
    {
        public override Boolean CanConvert(Type objectType)
        {
            return objectType == typeof(Property);
        }

        public override Object ReadJson(JsonReader reader, Type objectType, Object existingValue, JsonSerializer serializer)
        {
            var jObject = JObject.Load(reader);

            Object value = null;
            String type = null;
            String binding = null;

            // A missing Name gives a null token, so the call throws here, outside the try, and the
            // exception reaches the caller.
            String name = jObject.GetValue("Name").ToObject<String>();

            var bindingToken = jObject.GetValue("Binding");

            if (bindingToken != null)
            {
                binding = bindingToken.ToObject<String>();
            }

            // Any failure in resolving or converting is only logged. The Property is still
            // returned with Value null, and Type is kept if it was read.
            try
            {
                type = jObject.GetValue("Type").ToObject<String>();
                var valueType = Type.GetType(type);
                value = TortezoMobile.FindConverter(valueType).ConvertJToken(valueType, jObject.GetValue("Value"));
            }
            catch (Exception e)
            {
                Services.Logger.Log(LogLevel.Warning, "An error occured while reading JSON " + e.Message);
            }

            return new Property
            {
                Type = type,
                Name = name,
                Binding = binding,
                Value = value
            };
        }

        public override void WriteJson(JsonWriter writer, Object value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Newtonsoft does not call WriteJson on a converter whose CanWrite is false.
        /// </summary>
        public override Boolean CanWrite => false;

        public override Boolean CanRead => true;
    }
}
