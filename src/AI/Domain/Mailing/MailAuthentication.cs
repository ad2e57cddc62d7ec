/*
 * Holds whether authentication is required, plus an optional username and password, serialized
 * with MessagePack under lowercase string keys.
 */
using MessagePack;

namespace AI.Domain.Mailing
{
    [MessagePackObject]
    public class MailAuthentication
    {
        [Key("isAuthRequired")]
        public bool IsAuthRequired { get; set; }

        [Key("username")]
        public string? Username { get; set; }

        [Utilities.Serialization.Json.Attributes.JsonTraceIgnore]
        [Key("password")]
        public string? Password { get; set; }
    }
}
