using AI.Enterprise.Configuration;
using AI.Enterprise.Security.Settings;

namespace AI.Domain.ExternalAuth
{
    public class AuthProvider
    {
        public string Id { get; set; }

        public AuthProviderScheme Scheme { get; set; }

        public LdapSettings LdapSettings { get; set; }

        public OpenIdSettings OpenIdSettings { get; set; }

        public Saml2Settings Saml2Settings { get; set; }
    }
}
