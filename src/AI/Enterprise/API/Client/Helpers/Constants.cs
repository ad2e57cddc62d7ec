namespace AI.Enterprise.API.Client.Helpers;
/// <summary>
/// The {0} placeholder in each message is meant to be filled with the request URI through
/// string.Format.
/// </summary>
internal static class Constants
{
	/// <summary>
	/// Error message for an exceptions - try perform unauthorized user
	/// </summary>
	internal const string UnauthorizedErrorMessage = "Attempted to perform an unauthorized operation. Request uri : {0}";
    /// <summary>
    /// Error message for an exceptions - try perform user with permission don't allow
    /// </summary>
    internal const string ForbiddenErrorMessage    = "Attempted to perform an operation, but access was forbidden. Request uri : {0}";
}
