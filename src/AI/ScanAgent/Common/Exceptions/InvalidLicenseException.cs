/*
 * Exception for an invalid license, with a message-only constructor and one that wraps a cause.
 */
namespace AI.ScanAgent.Common.Exceptions
{
    public class InvalidLicenseException : Exception
    {
        public InvalidLicenseException(string message) : base(message)
        {
        }

        public InvalidLicenseException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
