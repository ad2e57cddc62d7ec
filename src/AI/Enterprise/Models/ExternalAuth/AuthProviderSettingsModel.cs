/*
 * Adds a string id, serialized as "id", to the full provider settings.
 */
using AI.Domain.ExternalAuth.Enums;
using AI.Enterprise.Models.Permission;
using Newtonsoft.Json;



namespace AI.Enterprise.Models.ExternalAuth
{
    public class AuthProviderSettingsModel : AuthProviderSettingsBaseModel
    {
        [JsonProperty("id")]
        public string Id { get; set; }
    }
}
