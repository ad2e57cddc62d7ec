using AI.Domain.ExternalAuth;
using AI.Domain.ExternalAuth.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Security.Settings
{
    /// <summary>
    /// Data contract for authentication provider OpenID Connect settings.
    /// </summary>
    public class OpenIdSettings
        : AuthProviderSettings
    {
        /// <summary>
        /// Url to OpenId provider.
        /// </summary>
        public string Authority { get; set; }

        /// <summary>
        /// Client id defined during OpenId client registration.
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// Client secret defender during OpenId client registration.
        /// </summary>
        public string ClientSecret { get; set; }

        public Cert CaCertificate { get; set; }

        /// <summary>
        /// Selects which response mode should be used.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public OpenIdResponseMode ResponseMode { get; set; }

        /// <summary>
        /// Selects which response type should be used.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public OpenIdResponseType ResponseType { get; set; }

        /// <summary>
        /// Note: if true this provider will perform external sign-out.
        /// </summary>
        public bool ExternalLogout { get; set; }
    }
}
