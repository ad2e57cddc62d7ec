using System;
using Newtonsoft.Json;

namespace Messages.Serialization.JsonConverters
{
    /// <summary>
    /// Strips NUL characters from a string on both reading and writing; some engine messages carry
    /// them and they break storage and display.
    /// </summary>
    public sealed class EscapeNullByteConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(string);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            => (reader.Value as string)?.Replace("\0", string.Empty);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            => writer.WriteValue((value as string)?.Replace("\0", string.Empty));
    }
}
