/*
 * Checks a certificate, given either as a file with a password or as an already loaded object, and
 * reports the outcome as a ValidationResult instead of throwing. Both entry points end in
 * BaseValidate. BaseValidate tests expiry first and then chain trust with online revocation
 * checking, and maps any exception in either step to an Unknown error.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace AI.Enterprise.Utilities.Certificates;

public class CertificateValidator : ICertificateValidator
{
    public ValidationResult Validate(string filePath, string password)
    {
        if (!File.Exists(filePath))
        {
            return new ValidationResult
            {
                Message = "Certificate file doesn't exist",
                ErrorType = ValidationErrorType.FileNotFound,
                IsValid = false,
            };
        }

        // A wrong password or an unreadable file throws here, outside the try in BaseValidate,
        // so it is mapped to a failed result.
        X509Certificate2 cert;
        try
        {
            cert = new(filePath, password);
        }
        catch (Exception ex)
        {
            return new ValidationResult
            {
                Message = $"Validation error {ex.Message}",
                ErrorType = ValidationErrorType.Unknown,
                IsValid = false,
            };
        }
        return BaseValidate(cert);
    }

    public ValidationResult Validate(X509Certificate2 certificate)
    {
        return BaseValidate(certificate);
    }

    private static ValidationResult BaseValidate(X509Certificate2 certificate)
    {
        try
        {
            if (!CheckExpired(certificate))
            {
                return new ValidationResult
                {
                    Message = "Certificate has expired",
                    ErrorType = ValidationErrorType.Expired,
                    IsValid = false,
                };
            }

            if (!VerifyCertificate(certificate))
            {
                return new ValidationResult
                {
                    Message = "Certificate is not valid",
                    ErrorType = ValidationErrorType.Invalid,
                    IsValid = false,
                };
            }
        }
        catch (Exception ex)
        {
            return new ValidationResult
            {
                Message = $"Validation error {ex.Message}",
                ErrorType = ValidationErrorType.Unknown,
                IsValid = false,
            };
        }

        return new ValidationResult { IsValid = true };
    }

    /// <summary>
    /// Returns true while the certificate has not yet expired. The expiry string is parsed back as
    /// local time; if parsing fails, the date stays DateTime.MinValue and the certificate counts as
    /// expired. Remaining days are rounded up: 0.2 days left gives 1 and passes, while 0.5 days
    /// past gives -0, which is not above 0, so it fails.
    /// </summary>
    private static bool CheckExpired(X509Certificate2 cert)
    {
        DateTime.TryParse(cert.GetExpirationDateString(), out DateTime expirationDate);
        double remainingDays = Math.Ceiling((expirationDate - DateTime.Now).TotalDays);
        return remainingDays > 0;
    }

    private static bool VerifyCertificate(X509Certificate2 cert)
    {
        X509Chain chain = X509Chain.Create();
        // Revocation is checked online, so a revoked certificate fails even with a complete
        // trusted chain; an unknown or offline revocation status does not fail it.
        chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
        chain.ChainPolicy.VerificationFlags = X509VerificationFlags.IgnoreEndRevocationUnknown | X509VerificationFlags.IgnoreCertificateAuthorityRevocationUnknown;

        // Returns true only when the chain builds to a trusted root under this policy. A failure
        // for any other reason, such as an untrusted root or a time problem, returns false and is
        // reported as Invalid.
        return chain.Build(cert);
    }
}
