/*
 * Plain data holder: a certificate thumbprint and an AllowInvalid flag.
 */
namespace AI.Enterprise.Configuration
{
    public class CertificateSettings
    {
        public bool AllowInvalid { get; set; }
        public string Thumbprint { get; set; }
    }
}
