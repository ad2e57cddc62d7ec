/*
 * Serializes token name, email and user name under MessagePack integer keys 1 to 3, leaving key 0
 * unused, and camelCase JSON names.
 */
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Models.ProjectWizard;

[MessagePackObject]
public class UpdaterInfoModel
{
    [Key(1)]
    [JsonProperty("tokenName")]
    public string? TokenName { get; set; }
    
    [Key(2)]
    [JsonProperty("email")]
    public string? Email { get; set; }
    
    [Key(3)]
    [JsonProperty("userName")]
    public string? UserName { get; set; }
}
