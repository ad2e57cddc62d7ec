/*
 * Id is kept out of JSON, while SettingsId is exposed under the name "Id".
 */
using System;
using Newtonsoft.Json;



namespace AI.Enterprise.Models.ExternalAuth
{
    public class AuthProviderModel : AuthProviderBaseModel
    {
        [JsonIgnore]
        public long Id { get; set; }

        [JsonProperty("Id")]
        public Guid SettingsId { get; set; }
    }
}
