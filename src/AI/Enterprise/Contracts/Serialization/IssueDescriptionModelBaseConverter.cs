/*
 * A Json.NET converter reads and writes abstract issue descriptions by the value of their issue
 * type. Stack, Heap, Pointer, Memory and Null map to IssueDescriptionModel, Fingerprint maps to
 * FingerprintIssueDescriptionModel, and any other type throws. The converter claims only abstract
 * types derived from the base, so concrete classes use normal serialization. All nested reading
 * and writing goes through one static serializer with its own contract resolver, not through the
 * serializer passed in, so the caller's settings do not apply inside.
 */
using Messages.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using AI.Enterprise.Contracts.Serialization;
using Messages.DataContracts.Enums;
using Utilities.Common;
using AI.Enterprise.Contracts.Model;

namespace AI.Enterprise.Contracts.Serialization
{
    internal sealed class IssueDescriptionModelBaseConverter : JsonConverter
    {
        private static readonly JsonSerializer _serializer = JsonSerializer.CreateDefault(
            new JsonSerializerSettings { ContractResolver = BaseSpecifiedConcreteClassConverter<Model.IssueDescriptionModelBase>.GetResolver() });

        public override bool CanConvert(Type objectType)
        {
            return objectType.IsAbstract && typeof(Model.IssueDescriptionModelBase).IsAssignableFrom(objectType);
        }

        public override bool CanWrite => true;

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            // Loading the whole object into a JObject lets the type field be read first, then the
            // full object be read again through jo.CreateReader().
            var jo = JObject.Load(reader);

            // The key must be "issueType"; if the property is missing, this line fails with an
            // exception.
            var issueType = jo["issueType"].ToObject<IssueType>();

            switch (issueType)
            {
                case IssueType.Stack:
                case IssueType.Heap:
                case IssueType.Pointer:
                case IssueType.Memory:
                case IssueType.Null:
                    return _serializer.Deserialize(jo.CreateReader(), typeof(Model.IssueDescriptionModel));
                case IssueType.Fingerprint:
                    return _serializer.Deserialize(jo.CreateReader(), typeof(Model.FingerprintIssueDescriptionModel));

                // A new IssueType value needs a case here, in WriteJson and in the MessagePack
                // formatter. Otherwise it fails on read or write.
                default:
                    throw new Exception($"Can't find converter for \"{issueType}\" issue description model.");
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            // The concrete type is chosen from the value's IssueType property, not from its
            // runtime class.
            var issue = (Model.IssueDescriptionModelBase)value;

            switch (issue.IssueType)
            {
                case IssueType.Stack:
                case IssueType.Heap:
                case IssueType.Pointer:
                case IssueType.Memory:
                case IssueType.Null:
                    _serializer.Serialize(writer, value, typeof(Model.IssueDescriptionModel));
                    return;
                case IssueType.Fingerprint:
                    _serializer.Serialize(writer, value, typeof(Model.FingerprintIssueDescriptionModel));
                    return;

                default:
                    throw new Exception($"Can't find converter for \"{issue.IssueType}\" issue description model.");
            }
        }
    }
}
