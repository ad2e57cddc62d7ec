/*
 * SAML2 settings: issuer values, the sign-on destination, an optional signature algorithm, the
 * signing certificate and key, response validation, the NameID policy and whether to sign
 * AuthnRequests. Both enums serialize as names, and SignatureAlgorithm may be null.
 */
using AI.Domain.ExternalAuth.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;



namespace AI.Enterprise.Models.ExternalAuth
{
    public class Saml2SettingsModel
    {
        public string Issuer { get; set; }
        public string AllowedIssuer { get; set; }
        public string SingleSignOnDestination { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public Saml2SignatureAlgorithm? SignatureAlgorithm { get; set; }
        public CertModel SigningCertificate { get; set; }
        public CertModel SigningPrivateKey { get; set; }
        public bool ValidateResponse { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public Saml2NameIdPolicy NameIdPolicy { get; set; }
        public bool SignAuthnRequest { get; set; }
    }
}
