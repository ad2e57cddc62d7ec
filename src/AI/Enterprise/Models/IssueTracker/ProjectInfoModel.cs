/*
 * Pairs a tracker project's key name with its display name, both under camelCase keys in JSON and
 * MessagePack.
 */
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Models.IssueTracker;

[JsonObject(MemberSerialization.OptOut)]
[MessagePackObject(keyAsPropertyName: false)]
public class ProjectInfoModel
{
    [JsonProperty("name")]
    [Key("name")]
    public string Name { get; set; }
    [JsonProperty("displayName")]
    [Key("displayName")]
    public string DisplayName { get; set; }
}
