/*
 * Newtonsoft converter that picks the concrete issue description class from the issue type.
 * Reading loads the object into a JObject and takes issueType. It then deserializes the same JSON
 * as IssueDescriptionModel for WhiteBox, BlackBox and the three composition types, or as
 * FingerprintIssueDescriptionModel for SourceFingerprint. Writing switches on the value's
 * IssueType with the same mapping, and any other type throws.
 */
using AI.Enterprise.Models.IssueDescription;
using AI.Enterprise.Models.Serialization.JsonConverters;

using Messages.DataContracts.Enums;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Messages.Serialization;

using System;

namespace AI.Enterprise.Models.Serialization.JsonConverters
{
    [Obsolete]
    internal sealed class IssueDescriptionModelBaseConverter : JsonConverter
    {
        /// <summary>
        /// Built once and used for the concrete types in place of the caller's serializer, so the
        /// caller's settings do not reach the inner calls.
        /// </summary>
        private static readonly JsonSerializer _serializer = JsonSerializer.CreateDefault(
            new JsonSerializerSettings { ContractResolver = BaseSpecifiedConcreteClassConverter<IssueDescriptionModelBase>.GetResolver() });


        /// <summary>
        /// Only abstract types match, so concrete subclasses are left to ordinary serialization.
        /// </summary>
        public override bool CanConvert(Type objectType)
            => objectType.IsAbstract && typeof(IssueDescriptionModelBase).IsAssignableFrom(objectType);

        public override bool CanWrite => true;

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var jObject = JObject.Load(reader);

            // Because the discriminator is read from the loaded object, key order in the JSON does
            // not matter.
            var issueType = jObject["issueType"].ToObject<IssueType>();
            return issueType switch
            {
                IssueType.WhiteBox or
                IssueType.BlackBox or
                IssueType.SourceComposition or
                IssueType.PackageComposition or
                IssueType.WebSiteComposition
                    => _serializer.Deserialize(jObject.CreateReader(), typeof(IssueDescriptionModel)),

                IssueType.SourceFingerprint
                    => _serializer.Deserialize(jObject.CreateReader(), typeof(FingerprintIssueDescriptionModel)),

                _ => throw new Exception($"Can't find converter for \"{issueType}\" issue description model.")
            };
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // A null value is written as JSON null before any cast.
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            var description = (IssueDescriptionModelBase)value;
            switch (description.IssueType)
            {
                case IssueType.WhiteBox:
                case IssueType.BlackBox:
                case IssueType.SourceComposition:
                case IssueType.PackageComposition:
                case IssueType.WebSiteComposition:
                    _serializer.Serialize(writer, value, typeof(IssueDescriptionModel));
                    return;
                case IssueType.SourceFingerprint:
                    _serializer.Serialize(writer, value, typeof(FingerprintIssueDescriptionModel));
                    return;
            }

            // Reached for any IssueType the switch does not list.
            throw new Exception($"Can't find converter for \"{description.IssueType}\" issue description model.");
        }
    }
}
