/*
 * Holds an immutable id and name pair for a selectable option value.
 */
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Models.IssueTracker.Ticket;

[JsonObject(MemberSerialization.OptOut)]
[MessagePackObject(keyAsPropertyName: false)]
public class OptionValueModel
{
    /// <summary>
    /// The properties have no setters, so both JSON and MessagePack build the object here by
    /// matching the id and name keys to these parameters.
    /// </summary>
    [JsonConstructor]
    [SerializationConstructor]
    public OptionValueModel(string id, string name)
    {
        Id = id;
        Name = name;
    }

    [JsonProperty("id")]
    [Key("id")]
    public string Id { get; }
    [JsonProperty("name")]
    [Key("name")]
    public string Name { get; }
}
