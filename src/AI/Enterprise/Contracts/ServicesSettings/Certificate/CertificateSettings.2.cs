/*
 * Holds a certificate thumbprint and whether invalid certificates are allowed.
 */
namespace AI.Enterprise.Contracts.ServicesSettings.Certificate;

public class CertificateSettings
{
    public bool AllowInvalid { get; set; }

    public string Thumbprint { get; set; }
}
