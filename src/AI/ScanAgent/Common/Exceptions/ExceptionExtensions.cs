/*
 * Turns an exception into the process exit code by testing its runtime type against a fixed list
 * of domain exceptions and returning the matching ExitCodes constant. The mapping is a single
 * stateless switch, so supporting a new exception means adding a case here, placed above any base
 * type it derives from.
 */
using AI.Domain.Exceptions;
using Messages.Exceptions;

namespace AI.ScanAgent.Common.Exceptions
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Cases match by type and the first match wins, so a subclass needs its case above its
        /// base. Unlisted exceptions give 1000, and inner exceptions are never inspected.
        /// </summary>
        public static int GetErrorExitCode(this Exception ex)
        {
            // A type pattern never matches null, so a null exception falls through every case to
            // the default one instead of throwing.
            switch (ex)
            {
                // Each case tests one exception type and returns a named ExitCodes constant, so
                // the numeric values themselves are kept in ExitCodes and not here.
                case ReportEmailSendingException:
                    return ExitCodes.EmailSendingError;
                case ProjectNotFoundException:
                    return ExitCodes.ProjectNotFound;
                case InvalidLicenseException:
                    return ExitCodes.InvalidLicense;
                case MyDirectoryNotFoundException:
                    return ExitCodes.DirectoryNotFound;
                case InvalidCertificateException:
                    return ExitCodes.CertificateNotFound;
                case InvalidCertificatePasswordException:
                    return ExitCodes.CertificatePasswordIsNotCorrect;
                // Exit code 13 is shared by removed scans, dequeued scans and deleted projects.
                case ScanRemovedException:
                    return ExitCodes.ScanRemoved;
                case ScanDequeuedException:
                    return ExitCodes.ScanRemoved;
                case InvalidPoliciesException:
                    return ExitCodes.InvalidPolicies;
                case InvalidReportsFolderException:
                    return ExitCodes.InvalidReportsFolder;
                case InvalidSettingsException:
                    return ExitCodes.InvalidProjectSettings;
                // Server certificate problems get a code of their own, separate from the
                // certificate and password cases above.
                case InvalidServerCertificateException:
                    return ExitCodes.ServerCertificateNotFound;
                case InvalidServerUriException:
                    return ExitCodes.ServerUriIsInvalid;
                case InvalidAccessTokenException:
                    return ExitCodes.AccessTokenIsInvalid;
                case ProjectScanIsAlreadyRunningException:
                    return ExitCodes.ProjectScanIsAlreadyRunning;
                case ProjectDeletedException:
                    return ExitCodes.ScanRemoved;
                case FailedRefreshSourcesException:
                    return ExitCodes.FailedRefreshSources;
                case InvalidBlackBoxSettingsException:
                    return ExitCodes.InvalidBlackBoxSettings;
                case InvalidProjectSettingsVersionException:
                    return ExitCodes.InvalidProjectSettingsVersion;
                case InvalidLogLevelException:
                    return ExitCodes.InvalidLogLevel;
                case InvalidConfigurationException:
                    return ExitCodes.InvalidConfiguration;
                case InvalidProgrammingLanguageException:
                    return ExitCodes.InvalidProgrammingLanguage;
                // Stopped and failed scans both exit with 100.
                case ScanStoppedException:
                // The two stacked labels share one return, so either exception type reaches the
                // same code.
                case FailedScanException:
                    return ExitCodes.Cancelled;
                // Matching looks at the type alone, so an exception's message or data never
                // changes the code chosen.
                default:
                    return ExitCodes.UnknownError;
            }
        }
    }
}
