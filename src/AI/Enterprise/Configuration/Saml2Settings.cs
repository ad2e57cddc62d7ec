namespace AI.Enterprise.Configuration
{
    /// <summary>
    /// SAML 2.0 settings of an auth provider as the configuration holds them: certificate files as
    /// Base64 text, the signature algorithm and NameID policy as their SAML identifiers.
    /// </summary>
    public class Saml2Settings : AuthProviderSettings
    {
        public string Issuer { get; set; }
        public string AllowedIssuer { get; set; }
        public string SingleSignOnDestination { get; set; }
        public string SingleLogoutDestination { get; set; }
        public string SignatureAlgorithm { get; set; }
        public string SigningCertificateFile { get; set; }
        public string SigningCertificateFileName { get; set; }
        public string SigningCertificatePassword { get; set; }
        public string SignatureValidationCertificateFile { get; set; }
        public string SignatureValidationCertificateFileName { get; set; }
        public bool ValidateResponse { get; set; }
        public string NameIdPolicy { get; set; }
        public bool SignAuthnRequest { get; set; }
        public bool ExternalLogout { get; set; }
    }
}
