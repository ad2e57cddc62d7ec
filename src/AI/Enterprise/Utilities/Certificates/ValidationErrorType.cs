namespace AI.Enterprise.Utilities.Certificates;

/// <summary>
/// Why a certificate failed validation
/// </summary>
public enum ValidationErrorType
{
    FileNotFound,
    Expired,
    Invalid,
    Unknown,
}
