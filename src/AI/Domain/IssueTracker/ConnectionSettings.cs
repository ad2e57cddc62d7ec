/*
 * Describes how to reach one issue tracker: its identity, host, tracker type and credentials, all
 * serialized to JSON. The tracker type is written as its enum name rather than as a number.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using AI.Domain.IssueTracker.Credential;
using Credentials = AI.Domain.IssueTracker.Credential.Credentials;

namespace AI.Domain.IssueTracker
{
    [JsonObject(MemberSerialization.OptOut)]
    public class ConnectionSettings
    {
        /// <summary>
        /// Each new instance gets a fresh random Guid. Deserialization uses the other constructor,
        /// so a stored id is kept.
        /// </summary>
        public ConnectionSettings() : this(Guid.NewGuid())
        { }

        [JsonConstructor]
        public ConnectionSettings(
            Guid id)
        {
            Id = id;
        }

        [JsonProperty("id")]
        public Guid Id { get; }

        [JsonProperty("host")]
        public string Host { get; set; }

        [JsonProperty("trackerType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public TrackerType TrackerType { get; set; }

        [JsonProperty("credentials")]
        public Credentials Credentials { get; set; }
    }
}
