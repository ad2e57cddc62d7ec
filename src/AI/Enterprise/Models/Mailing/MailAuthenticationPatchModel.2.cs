/*
 * Holds a partial mail authentication update where a null member means not supplied, so
 * FillNullFields in the patch and test models can fill it from a stored profile.
 */
using MessagePack;
using Utilities.Serialization.Json.Attributes;

namespace AI.Enterprise.Models.Mailing;

[MessagePackObject(keyAsPropertyName: false)]
public class MailAuthenticationPatchModel
{
    [Key("isAuthRequired")]
    public bool? IsAuthRequired { get; set; }
    [Key("username")]
    [JsonTraceIgnore]
    public string Username { get; set; }
    [Key("password")]
    [JsonTraceIgnore]
    public string Password { get; set; }
}
