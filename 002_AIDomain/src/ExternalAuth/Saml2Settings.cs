using AI.Domain.ExternalAuth.Enums;

namespace AI.Domain.ExternalAuth
{
    public class Saml2Settings : AuthProviderSettings
    {
        public string Issuer { get; set; }
        public string AllowedIssuer { get; set; }
        public string SingleSignOnDestination { get; set; }
        public Saml2SignatureAlgorithm? SignatureAlgorithm { get; set; }
        public Cert SigningCertificate { get; set; }
        public Cert SigningPrivateKey { get; set; }
        public bool ValidateResponse { get; set; }
        public Saml2NameIdPolicy NameIdPolicy { get; set; }
        public bool SignAuthnRequest { get; set; }
    }
}
