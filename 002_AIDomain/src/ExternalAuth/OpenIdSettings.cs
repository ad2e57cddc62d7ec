using AI.Domain.ExternalAuth.Enums;

namespace AI.Domain.ExternalAuth
{
    public class OpenIdSettings : AuthProviderSettings
    {
        public string Authority { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public Cert CaCertificate { get; set; }
        public OpenIdResponseMode ResponseMode { get; set; }
        public OpenIdResponseType ResponseType { get; set; }
    }
}
