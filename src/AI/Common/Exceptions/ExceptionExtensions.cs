/*
 * Maps exceptions to numeric process exit codes and declares most of the exception types that
 * mapping names. GetErrorExitCode looks only at the runtime type's simple name, so what counts is
 * a class's name, not its namespace or its base classes. Each exception class below only passes
 * its arguments on to its base constructor.
 */
using System;
using System.IO;

using AI.Enterprise.Contracts.Common.Exceptions;

namespace AI.Common.Exceptions
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Because matching uses Type.Name, a subclass of a listed exception falls through to 1000
        /// unless its own name is listed. A same-named type from another namespace does match. A
        /// wrapped exception, such as one inside an AggregateException, is judged by the outer type
        /// only. A null receiver throws NullReferenceException at ex.GetType().
        /// </summary>
        public static int GetErrorExitCode(this Exception ex)
        {
            switch (ex.GetType().Name)
            {
                case nameof(ReportEmailSendingException):
                    return 7;

                case nameof(ProjectNotFoundException):
                    return 4;

                case nameof(InvalidLicenseException):
                    return 3;

                // Only this derived type maps to 2; a plain DirectoryNotFoundException does not
                // match and returns 1000.
                case nameof(MyDirectoryNotFoundException):
                    return 2;

                case nameof(InvalidCertificateException):
                    return 12;

                case nameof(InvalidCertificatePasswordException):
                    return 23;

                case nameof(ScanRemovedException):
                    return 13;

                case nameof(InvalidAutocheckAuthenticationException):
                    return 14;

                case nameof(InvalidAutocheckProxyException):
                    return 15;

                case nameof(InvalidAutocheckHostException):
                    return 16;

                case nameof(InvalidPoliciesException):
                    return 17;

                case nameof(InvalidReportsFolderException):
                    return 9;

                case nameof(InvalidSettingsException):
                    return 5;

                case nameof(InvalidServerCertificateException):
                    return 24;

                case nameof(InvalidServerUriException):
                    return 25;

                case nameof(InvalidAccessTokenException):
                    return 29;

                case nameof(ProjectScanIsAlreadyRunningException):
                    return 31;

                // Shares code 13 with ScanRemovedException, so the exit code alone cannot tell
                // these two cases apart.
                case nameof(ProjectDeletedException):
                    return 13;

                case nameof(FailedRefreshSourcesException):
                    return 33;
            }

            // Fallback for any type name not listed above; for example, an
            // InvalidOperationException returns 1000.
            return 1000;
        }
    }

    public class FailedRefreshSourcesException : Exception
    {
        public FailedRefreshSourcesException(string message) : base(message)
        {

        }

        public FailedRefreshSourcesException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    public class InvalidAutocheckAuthenticationException : Exception
    {
        public InvalidAutocheckAuthenticationException()
        {
        }
    }

    public class InvalidAutocheckHostException : Exception
    {
        public InvalidAutocheckHostException()
        {
        }
    }

    public class InvalidAutocheckProxyException : Exception
    {
        public InvalidAutocheckProxyException()
        {
        }
    }

    public class InvalidLicenseException : Exception
    {
        public InvalidLicenseException(string message) : base(message)
        {
        }

        public InvalidLicenseException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    public sealed class InvalidPoliciesException : Exception
    {
        public InvalidPoliciesException(string message) : base(message)
        {
        }
    }

    public sealed class InvalidReportsFolderException : Exception
    {
        public InvalidReportsFolderException(string message) : base(message)
        {
        }

        public InvalidReportsFolderException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Marked serializable and given the serialization constructor below so runtime serialization
    /// can rebuild the exception.
    /// </summary>
    [Serializable]
    public sealed class InvalidServerCertificateException : Exception
    {
        public InvalidServerCertificateException()
        {
        }

        public InvalidServerCertificateException(string message) : base(message)
        {
        }

        public InvalidServerCertificateException(string message, Exception inner) : base(message, inner)
        {
        }

        public InvalidServerCertificateException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }

    public sealed class InvalidSettingsException : Exception
    {
        public InvalidSettingsException(string message) : base (message)
        {
        }

        public InvalidSettingsException(string message, Exception exception) : base(message, exception)
        {
        }
    }

    /// <summary>
    /// Derives from DirectoryNotFoundException, so catch blocks for that base type also catch it;
    /// the folder string becomes the exception message.
    /// </summary>
    public class MyDirectoryNotFoundException : DirectoryNotFoundException
    {
        public MyDirectoryNotFoundException(string folder) : base(folder)
        {
        }
    }

    public sealed class ProjectDeletedException : Exception
    {
        public ProjectDeletedException()
        {
        }
    }

    public class ProjectNotFoundException : Exception
    {
        public ProjectNotFoundException(string message) : base(message)
        {
        }
    }

    public sealed class ProjectScanIsAlreadyRunningException : Exception
    {
        public ProjectScanIsAlreadyRunningException(string message) : base(message)
        {
        }
    }

    public class ReportEmailSendingException : Exception
    {
        public ReportEmailSendingException()
        {
        }

        public ReportEmailSendingException(string message) : base(message)
        {
        }

        public ReportEmailSendingException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    public sealed class ScanRemovedException : Exception
    {
        public ScanRemovedException()
        {
        }
    }
}
