/*
 * Full provider settings: the base name and scheme plus the LDAP, OpenID and SAML2 blocks and the
 * user and role mappings, each under a lowercase JSON name. Nothing here ties a block to Scheme,
 * so any combination of blocks may be set or null.
 */
using AI.Domain.ExternalAuth.Enums;
using AI.Enterprise.Models.Permission;
using AI.Enterprise.Models.Serialization.JsonConverters;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace AI.Enterprise.Models.ExternalAuth
{
    public class AuthProviderSettingsBaseModel : AuthProviderBaseModel
    {
        [JsonProperty("ldap")]
        public LdapSettingsModel LdapSettings { get; set; }

        [JsonProperty("openId")]
        public OpenIdSettingsModel OpenIdSettings { get; set; }

        [JsonProperty("saml2")]
        public Saml2SettingsModel Saml2Settings { get; set; }

        [JsonProperty("userMappings")]
        public IReadOnlyCollection<UserMappingModel> UserMappings { get; set; }

        [JsonProperty("roleMappings")]
        public IReadOnlyCollection<RoleMappingModel> RoleMappings { get; set; }
    }
}
