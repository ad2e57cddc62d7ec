/*
 * Reads and writes ticket links whose declared type is the abstract BaseTicketLinkModel by picking
 * the concrete class from the tracker type. A fixed table maps three TrackerType values to model
 * classes. Reading takes trackerType from the JSON and writing takes the model's TrackerType; both
 * then use a private serializer with the mapped class. Any tracker type missing from the table
 * fails with JsonSerializationException in either direction.
 */
using AI.Domain.IssueTracker;
using System;
using System.Collections.Generic;

using AI.Enterprise.Models.IssueTracker.Link;

using Messages.DataContracts;
using Messages.Serialization;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Messages.DataContracts
{
    internal sealed class TicketLinkModelConverter : JsonConverter
    {
        /// <summary>
        /// Claims only abstract types assignable to BaseTicketLinkModel, so concrete link classes
        /// are not routed here by this check.
        /// </summary>
        public override bool CanConvert(Type objectType)
                => objectType.IsAbstract && typeof(BaseTicketLinkModel).IsAssignableFrom(objectType);

        public override bool CanWrite => true;

        private static readonly JsonSerializer _serializer = JsonSerializer.CreateDefault(
            new JsonSerializerSettings
            {
                ContractResolver = BaseSpecifiedConcreteClassConverter<BaseTicketLinkModel>.GetResolver()
            });

        private static readonly Dictionary<TrackerType, Type> _typeToModelType = new Dictionary<TrackerType, Type>
        {
            { TrackerType.Jira, typeof(JiraTicketLinkModel) },
            { TrackerType.Tfs, typeof(TfsTicketLinkModel) },
            { TrackerType.Youtrack, typeof(YoutrackTicketLinkModel) }
        };

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            JObject jt = JObject.Load(reader);
            // The key is matched case-sensitively and must be present; ToObject accepts the
            // tracker type as an enum name or a number.
            TrackerType type = jt["trackerType"].ToObject<TrackerType>();

            if (!_typeToModelType.TryGetValue(type, out Type realType))
            {
                throw new JsonSerializationException($"Can't find converter for \"{type}\" ticket link model.");
            }

            // The whole object, trackerType included, is read into the mapped class.
            return _serializer.Deserialize(jt.CreateReader(), realType);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            var model = (BaseTicketLinkModel)value;
            // The lookup uses the TrackerType property, not the runtime class, so the two are
            // never checked against each other.
            if (!_typeToModelType.TryGetValue(model.TrackerType, out Type realType))
            {
                throw new JsonSerializationException($"Can't find converter for \"{model.TrackerType}\" ticket link model.");
            }

            _serializer.Serialize(writer, value, realType);
        }
    }
}
