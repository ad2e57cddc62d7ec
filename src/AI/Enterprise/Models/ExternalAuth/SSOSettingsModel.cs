/*
 * Session lifetime and inactivity settings, serialized as camelCase JSON and as MessagePack with
 * integer keys 1 to 3. Changing a key stops already stored MessagePack data from being read
 * correctly.
 */
using System;
using MessagePack;
using Newtonsoft.Json;



namespace AI.Enterprise.Models.ExternalAuth
{
    [MessagePackObject(false)]
    public class SSOSettingsModel
    {
        [JsonProperty("sessionLifetime")]
        [Key(1)]
        public TimeSpan SessionLifetime { get; set; }

        [JsonProperty("userInactivateInterval")]
        [Key(2)]
        public TimeSpan UserInactivateInterval { get; set; }

        [JsonProperty("blockUsersAfterInactiveIntervalExpires")]
        [Key(3)]
        public bool BlockUsersAfterInactiveIntervalExpires { get; set; }
    }
}
