/*
 * Carries an issue tracker connection's id, host and tracker type with no credentials, serialized
 * to JSON and MessagePack under the same camelCase keys.
 */
using System;
using AI.Domain.IssueTracker;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.IssueTracker;

[JsonObject(MemberSerialization.OptOut)]
[MessagePackObject(keyAsPropertyName: false)]
public class ConnectionModel
{
    [JsonProperty("id")]
    [Key("id")]
    public Guid Id { get; set; }
    [JsonProperty("host")]
    [Key("host")]
    public string Host { get; set; }
    /// <summary>
    /// The string enum converter affects only JSON, which holds the tracker type as its name;
    /// MessagePack uses its own enum encoding.
    /// </summary>
    [JsonProperty("trackerType")]
    [Key("trackerType")]
    [JsonConverter(typeof(StringEnumConverter))]
    public TrackerType TrackerType { get; set; }
}
