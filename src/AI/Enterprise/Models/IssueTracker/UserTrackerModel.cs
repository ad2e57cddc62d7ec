/*
 * Identifies a tracker user by name, display name and email.
 */
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Models.IssueTracker;

[JsonObject(MemberSerialization.OptOut)]
[MessagePackObject(keyAsPropertyName: false)]
public class UserTrackerModel
{
    [JsonProperty("name")]
    [Key("name")]
    public string Name { get; set; }
    [JsonProperty("displayName")]
    [Key("displayName")]
    public string DisplayName { get; set; }
    [JsonProperty("email")]
    [Key("email")]
    public string Email { get; set; }

    /// <summary>
    /// A single shared instance with a fixed name and display name and a null email; as a static
    /// member it is in neither serialized form.
    /// </summary>
    public static UserTrackerModel UserAutomatically = new()
    {
        Name = "IssueTracker:Automatically",
        DisplayName = "Automatically"
    };
}
