/*
 * A Json.NET converter for strings that HTML-encodes on both write and read. For example, "<b>" is
 * written as "&lt;b&gt;", and a JSON string "<b>" is read as "&lt;b&gt;". A value that is read and
 * then written again is encoded twice, so "<" ends up as "&amp;lt;".
 */
using System;
using System.Net;
using Newtonsoft.Json;

namespace AI.Enterprise.Contracts.Serialization.JsonConverters
{
    public sealed class HtmlEscapeConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            writer.WriteValue(WebUtility.HtmlEncode(value as string));
        }

        /// <summary>
        /// Any token other than a string, such as a number, is read as null.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) =>
            reader.TokenType == JsonToken.String ? WebUtility.HtmlEncode(reader.Value.ToString()) : null;

        public override bool CanConvert(Type objectType) => objectType == typeof(string);
    }
}
