/*
 * OpenID Connect client settings: authority, client id and secret, an optional CA certificate, and
 * the response mode and type. The client id and secret are marked JsonTraceIgnore, and both enums
 * serialize as their names.
 */
using AI.Domain.ExternalAuth.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Utilities.Serialization.Json.Attributes;



namespace AI.Enterprise.Models.ExternalAuth
{
    public class OpenIdSettingsModel
    {
        public string Authority { get; set; }

        [JsonTraceIgnore]
        public string ClientId { get; set; }

        [JsonTraceIgnore]
        public string ClientSecret { get; set; }
        public CertModel CaCertificate { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public OpenIdResponseMode ResponseMode { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public OpenIdResponseType ResponseType { get; set; }
    }
}
