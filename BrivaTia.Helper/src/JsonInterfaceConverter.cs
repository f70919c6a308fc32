/*
 * Lets an interface-typed value be read as the concrete type T: CanConvert accepts every type, and
 * ReadJson ignores the requested type and deserializes T.
 */
using Newtonsoft.Json;
using System;

namespace BrivaTia.Helper
{
    public class JsonInterfaceConverter<T> : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return true;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return serializer.Deserialize<T>(reader);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value);
        }
    }
}
