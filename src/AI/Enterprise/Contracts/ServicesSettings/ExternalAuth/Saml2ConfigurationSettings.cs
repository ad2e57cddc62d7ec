/*
 * Holds stored SAML2 provider configuration: issuers, SSO and logout destinations, signing and
 * validation certificates, and request and response options.
 */
namespace AI.Enterprise.Contracts.ServicesSettings.ExternalAuth
{
    public class Saml2ConfigurationSettings : AuthProviderBaseConfigurationSettings
    {
        public string Issuer { get; set; }
        public string AllowedIssuer { get; set; }
        public string SingleSignOnDestination { get; set; }
        public string SingleLogoutDestination { get; set; }
        public string SignatureAlgorithm { get; set; }
        /// <summary>
        /// The file and file-name pairs keep certificate content and its name separately.
        /// </summary>
        public string SigningCertificateFile { get; set; }
        public string SigningCertificateFileName { get; set; }
        /// <summary>
        /// Saml2Settings.UnsealCredentials copies this value over an incoming "*****" password.
        /// </summary>
        public string SigningCertificatePassword { get; set; }
        public string SignatureValidationCertificateFile { get; set; }
        public string SignatureValidationCertificateFileName { get; set; }
        public bool ValidateResponse { get; set; }
        public string NameIdPolicy { get; set; }
        public bool SignAuthnRequest { get; set; }
        public bool ExternalLogout { get; set; }
    }
}
