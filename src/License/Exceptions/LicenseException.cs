using System;

namespace License.Exceptions
{
    /// <summary>
    /// Exception occurs during creating/refreshing/checking license operations.
    /// </summary>
    public sealed class LicenseException : Exception
    {
        /// <summary>
        /// Initialize a new instance of <see cref="LicenseException"/>
        /// </summary>
        /// <param name="errorType"></param>
        public LicenseException(LicenseErrorType errorType)
        {
            // This overload leaves the message to the base Exception default, so callers should
            // rely on ErrorType rather than the text.
            this.ErrorType = errorType;
        }

        /// <summary>
        /// Initialize a new instance of <see cref="LicenseException"/>
        /// </summary>
        /// <param name="errorType"></param>
        /// <param name="message"></param>
        public LicenseException(LicenseErrorType errorType, string message)
            : base(message)
        {
            this.ErrorType = errorType;
        }

        /// <summary>
        /// Initialize a new instance of <see cref="LicenseException"/>
        /// </summary>
        /// <param name="errorType"></param>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public LicenseException(LicenseErrorType errorType, string message, Exception innerException)
            : base(message, innerException)
        {
            this.ErrorType = errorType;
        }

        /// <summary>
        /// Set once in every constructor and read-only afterwards, so handlers can branch on it
        /// without parsing the message.
        /// </summary>
        public LicenseErrorType ErrorType { get; }
    }
}
