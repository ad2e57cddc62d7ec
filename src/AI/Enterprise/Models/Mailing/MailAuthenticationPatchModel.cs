/*
 * Holds nullable mail authentication fields under MessagePack string keys; username and password
 * carry JsonTraceIgnore, and MailProfileModel turns a null IsAuthRequired into false.
 */
using MessagePack;
using Utilities.Serialization.Json.Attributes;

namespace AI.Enterprise.Models.Mailing;

[MessagePackObject]
public class MailAuthenticationPatchModel
{
    [Key("isAuthRequired")]
    public bool? IsAuthRequired { get; set; }

    [JsonTraceIgnore]
    [Key("username")]
    public string? Username { get; set; }

    [JsonTraceIgnore]
    [Key("password")]
    public string? Password { get; set; }
}
