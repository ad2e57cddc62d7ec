/*
 * Identifies who updated the sources by token name, email or user name. MessagePack keys 1–3 and
 * the JSON names fix both wire layouts.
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
