/*
 * Describes one issue tracker ticket field: its id, its domain field name, a friendly label, the
 * current values, and flags saying whether it holds an array, is required or is custom.
 */
using AI.Domain.IssueTracker;
using AI.Domain.IssueTracker.Fields;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace AI.Enterprise.Models.IssueTracker.Ticket;

[JsonObject(MemberSerialization.OptOut)]
[MessagePackObject(keyAsPropertyName: false)]
public class FieldInfoModel
{
    [JsonProperty("id")]
    [Key("id")]
    public string Id { get; set; }
    /// <summary>
    /// Has no enum converter, so Newtonsoft writes this enum as a number, unlike Type.
    /// </summary>
    [JsonProperty("name")]
    [Key("name")]
    public FieldName Name { get; set; }
    [JsonProperty("friendlyName")]
    [Key("friendlyName")]
    public string FriendlyName { get; set; }
    /// <summary>
    /// The key is the singular "value" while the property holds a collection, so input must send
    /// the list under "value".
    /// </summary>
    [JsonProperty("value")]
    [Key("value")]
    public IReadOnlyCollection<string> Values { get; set; }
    /// <summary>
    /// Written to JSON as the enum member name.
    /// </summary>
    [JsonProperty("type")]
    [JsonConverter(typeof(StringEnumConverter))]
    [Key("type")]
    public FieldType Type { get; set; }
    [JsonProperty("isArray")]
    [Key("isArray")]
    public bool IsArray { get; set; }
    [JsonProperty("isRequired")]
    [Key("isRequired")]
    public bool IsRequired { get; set; }
    [JsonProperty("isCustom")]
    [Key("isCustom")]
    public bool IsCustom { get; set; }
}
