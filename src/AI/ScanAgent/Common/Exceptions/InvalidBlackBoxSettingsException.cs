/*
 * Exception for invalid black-box settings, with a message-only constructor and one that keeps the
 * underlying cause as InnerException.
 */
namespace AI.ScanAgent.Common.Exceptions
{
    public class InvalidBlackBoxSettingsException : Exception
    {
        public InvalidBlackBoxSettingsException(string message) : base(message)
        {
        }

        public InvalidBlackBoxSettingsException(string message, Exception innerException) : base(message, innerException)
        {

        }
    }
}
