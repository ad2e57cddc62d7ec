/*
 * A Json.NET string converter that HTML-encodes only on write and returns read strings unchanged.
 * For example, "<b>" is read as "<b>" and written as "&lt;b&gt;", so a read-then-write cycle
 * encodes once.
 */
using System;
using System.Net;
using Newtonsoft.Json;

namespace AI.Enterprise.Contracts.Serialization.JsonConverters
{
    public sealed class WritingHtmlEscapeConverter : JsonConverter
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
            reader.TokenType == JsonToken.String ? reader.Value.ToString() : null;

        public override bool CanConvert(Type objectType) => objectType == typeof(string);
    }
}
