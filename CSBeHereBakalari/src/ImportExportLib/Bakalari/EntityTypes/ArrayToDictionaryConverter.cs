/*
 * Newtonsoft.Json converter, attached to a property by attribute, that reads a JSON array of
 * objects into a dictionary. From each element it takes one named property as the key and another
 * as the value. It only reads: CanWrite false makes serialization fall back to the default, and
 * CanConvert false keeps it from being chosen for other types.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ImportExportLib.Bakalari.EntityTypes
{
    public class ArrayToDictionaryConverter<TKey, TValue> : JsonConverter
    {
        public string KeyPropertyName { get; private set; }
        public string ValuePropertyName { get; private set; }

        public ArrayToDictionaryConverter(string keyPropertyName = "Key", string valuePropertyName = "Value")
        {
            KeyPropertyName = keyPropertyName;
            ValuePropertyName = valuePropertyName;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // E.g. [{"Name":"A","Value":"1"}] with Name and Value gives {A: "1"}; a repeated key
            // makes ToDictionary throw.
            return JArray.Load(reader).ToDictionary(item => item[KeyPropertyName].Value<TKey>(), item => item[ValuePropertyName].Value<TValue>());
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override bool CanConvert(Type objectType)
        {
            return false;
        }

        public override bool CanWrite
        {
            get { return false; }
        }
    }
}
