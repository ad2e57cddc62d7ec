using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Utilities.Common.Json.Converters
{
    /// <summary>
    /// Reads an object of type T whose shape is only known from its content: the JSON object is
    /// loaded first and handed to Create. Writing uses the default contract.
    /// </summary>
    public abstract class CustomJsonConverter<T> : JsonConverter
    {
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType) => typeof(T).IsAssignableFrom(objectType);

        protected abstract T Create(Type objectType, JObject jsonObject);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            return Create(objectType, JObject.Load(reader));
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            => throw new NotSupportedException();
    }
}
