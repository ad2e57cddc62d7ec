/*
 * Json.NET converter for TimeSpan and TimeSpan?: writing uses the constant "c" format, and reading
 * parses any text TimeSpan.Parse accepts under the invariant culture.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace Utilities.Serialization.Json.Converters
{
    /// <summary>
    /// Writes a TimeSpan as its invariant "c" text ("1.02:03:04") and reads it back.
    /// </summary>
    public sealed class TimeSpanConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(TimeSpan) || objectType == typeof(TimeSpan?);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                // A JSON null becomes null for TimeSpan? and TimeSpan.Zero for a plain TimeSpan,
                // which cannot hold null.
                return objectType == typeof(TimeSpan?) ? null : TimeSpan.Zero;
            }

            // "1.02:03:04" gives 1 day, 2 h, 3 min and 4 s; unreadable text throws
            // FormatException.
            return TimeSpan.Parse(reader.Value.ToString(), CultureInfo.InvariantCulture);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            writer.WriteValue(((TimeSpan)value).ToString("c", CultureInfo.InvariantCulture));
        }
    }
}
