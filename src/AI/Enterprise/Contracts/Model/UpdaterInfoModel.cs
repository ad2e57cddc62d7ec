/*
 * Carries a token name, email and user name, mapped to JSON keys for Json.NET and integer keys 1
 * to 3 for MessagePack.
 */
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Contracts.Model
{
    [MessagePackObject]
    public class UpdaterInfoModel
    {
        [JsonProperty("tokenName"), Key(1)]
        public string TokenName { get; set; }

        [JsonProperty("email"), Key(2)]
        public string Email { get; set; }

        [JsonProperty("userName"), Key(3)]
        public string UserName { get; set; }
    }
}
