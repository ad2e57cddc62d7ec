using System.Security.Cryptography.X509Certificates;

namespace AI.Enterprise.Utilities.Certificates;

/// <summary>
/// Checks a certificate's expiry and chain
/// </summary>
public interface ICertificateValidator
{
    /// <summary>
    /// Validates the certificate stored in a file
    /// </summary>
    ValidationResult Validate(string filePath, string password);

    /// <summary>
    /// Validates a loaded certificate
    /// </summary>
    ValidationResult Validate(X509Certificate2 certificate);
}
