/*
 * Translates an exception into a process exit code taken from ExitCodes. The match uses only the
 * exception's runtime type name, compared as exact strings, so namespace and inheritance play no
 * part. Some cases use nameof for types in this namespace, and others use literal names of types
 * declared elsewhere.
 */
using System;

namespace AI.Common.Exceptions
{
    public static class ExceptionExtensions
    {
        public static int GetErrorExitCode(this Exception ex)
        {
            // Name excludes the namespace. A subclass of a listed exception has its own name and
            // so falls to UnknownError. A null receiver throws NullReferenceException here.
            var type = ex.GetType().Name;

            switch (type)
            {
                case "ReportEmailSendingException":
                    return ExitCodes.EmailSendingError;
                case nameof(ProjectNotFoundException):
                    return ExitCodes.ProjectNotFound;
                case nameof(InvalidLicenseException):
                    return ExitCodes.InvalidLicense;
                case nameof(MyDirectoryNotFoundException):
                    return ExitCodes.DirectoryNotFound;
                case "InvalidCertificateException":
                    return ExitCodes.CertificateNotFound;
                case "InvalidCertificatePasswordException":
                    return ExitCodes.CertificatePasswordIsNotCorrect;
                case nameof(ScanRemovedException):
                    return ExitCodes.ScanRemoved;
                case nameof(InvalidAutocheckAuthenticationException):
                    return ExitCodes.InvalidAutocheckAuthentication;
                case nameof(InvalidAutocheckProxyException):
                    return ExitCodes.InvalidAutocheckProxy;
                case nameof(InvalidAutocheckHostException):
                    return ExitCodes.InvalidAutocheckHost;
                case nameof(InvalidPoliciesException):
                    return ExitCodes.InvalidPolicies;
                case nameof(InvalidSettingsException):
                    return ExitCodes.InvalidProjectSettings;
                case "InvalidServerCertificateException":
                    return ExitCodes.ServerCertificateNotFound;
                case "InvalidServerUriException":
                    return ExitCodes.ServerUriIsInvalid;
                case "InvalidAccessTokenException":
                    return ExitCodes.AccessTokenIsInvalid;
                // Example: a plain DirectoryNotFoundException gives 1000, while
                // MyDirectoryNotFoundException gives 2.
                default:
                    return ExitCodes.UnknownError;
            }
        }
    }
}
