namespace AI.Enterprise.Utilities.Certificates;

/// <summary>
/// Result of a certificate validation
/// </summary>
public class ValidationResult
{
    /// <summary>
    /// Whether the certificate passed every check
    /// </summary>
    public bool IsValid { get; set; }

    /// <summary>
    /// The check that failed; null for a valid certificate
    /// </summary>
    public ValidationErrorType? ErrorType { get; set; }

    /// <summary>
    /// Why the certificate is not valid
    /// </summary>
    public string Message { get; set; }
}
