/*
 * Pairs a tracker type with the authentication types that tracker accepts.
 */
using AI.Domain.IssueTracker;
using AI.Domain.IssueTracker.Credential;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace AI.Enterprise.Models.IssueTracker;

[JsonObject(MemberSerialization.OptOut)]
[MessagePackObject(keyAsPropertyName: false)]
public class TrackerModel
{
    [JsonProperty("type")]
    [Key("type")]
    [JsonConverter(typeof(StringEnumConverter))]
    public TrackerType Type { get; set; }
    /// <summary>
    /// ItemConverterType applies the string enum converter to each element, so the JSON array holds
    /// enum names rather than numbers.
    /// </summary>
    [JsonProperty("authType", ItemConverterType = typeof(StringEnumConverter))]
    [Key("authType")]
    public IReadOnlyCollection<IssueTrackerAuthType> AuthType { get; set; }
}
