/*
 * Holds the same connection fields as ConnectionModel plus a nested credentials object, so one
 * object carries a connection together with its authentication data in JSON or MessagePack.
 */
using System;
using AI.Domain.IssueTracker;
using AI.Enterprise.Models.IssueTracker.Auth;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.IssueTracker;

[JsonObject(MemberSerialization.OptOut)]
[MessagePackObject(keyAsPropertyName: false)]
public class ConnectionSettingsModel
{
    [JsonProperty("id")]
    [Key("id")]
    public Guid Id { get; set; }
    [JsonProperty("host")]
    [Key("host")]
    public string Host { get; set; }
    [JsonProperty("trackerType")]
    [Key("trackerType")]
    [JsonConverter(typeof(StringEnumConverter))]
    public TrackerType TrackerType { get; set; }
    /// <summary>
    /// Nested under the "credentials" key; how its contents serialize is set by CredentialsModel
    /// itself.
    /// </summary>
    [JsonProperty("credentials")]
    [Key("credentials")]
    public CredentialsModel Credentials { get; set; }
}
