using AI.Domain.ExternalAuth;
using AI.Domain.ExternalAuth.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

#pragma warning disable CS1591

namespace AI.Enterprise.Security.Settings
{
    /// <summary>
    /// Both certificate files are excluded from JSON, so only their names and the password travel
    /// in this contract; the raw bytes must be carried some other way.
    /// </summary>
    public class Saml2Settings
        : AuthProviderSettings
    {
        public string Issuer { get; set; }
        public string AllowedIssuer { get; set; }
        public string SingleSignOnDestination { get; set; }
        public string SingleLogoutDestination { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public Saml2SignatureAlgorithm? SignatureAlgorithm { get; set; }

        /// <summary>
        /// Note: serializable property.
        /// Raw signing certificate file.
        /// </summary>
        [JsonIgnore]
        public byte[] SigningCertificateFile { get; set; }

        /// <summary>
        /// Note: serializable property.
        /// Signing certificate file name (e.g. cert.pfx).
        /// </summary>
        public string SigningCertificateFileName { get; set; }

        /// <summary>
        /// Note: write-only property.
        /// Signing certificate password.
        /// </summary>
        public string SigningCertificatePassword { get; set; }

        /// <summary>
        /// Note: serializable property.
        /// Raw signature validation certificate file.
        /// </summary>
        [JsonIgnore]
        public byte[] SignatureValidationCertificateFile { get; set; }

        /// <summary>
        /// Note: serializable property.
        /// Signature validation certificate file name (e.g. cert.pfx).
        /// </summary>
        public string SignatureValidationCertificateFileName { get; set; }
        public Cert SigningCertificate { get; set; }
        public Cert SigningPrivateKey { get; set; }
        /// <summary>
        /// The flags below are plain booleans and default to false when missing from the input.
        /// </summary>
        public bool ValidateResponse { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public Saml2NameIdPolicy NameIdPolicy { get; set; }
        public bool SignAuthnRequest { get; set; }

        /// <summary>
        /// Note: if true this provider will perform external sign-out.
        /// </summary>
        public bool ExternalLogout { get; set; }
    }
}
