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
            switch (ex)
            {
                case ReportEmailSendingException:
                    return 7;
                case ProjectNotFoundException:
                    return 4;
                case InvalidLicenseException:
                    return 3;
                case MyDirectoryNotFoundException:
                    return 2;
                case InvalidCertificateException:
                    return 12;
                case InvalidCertificatePasswordException:
                    return 23;
                // Exit code 13 is shared by removed scans, dequeued scans and deleted projects.
                case ScanRemovedException:
                    return 13;
                case ScanDequeuedException:
                    return 13;
                case InvalidPoliciesException:
                    return 17;
                case InvalidReportsFolderException:
                    return 9;
                case InvalidSettingsException:
                    return 5;
                case InvalidServerCertificateException:
                    return 24;
                case InvalidServerUriException:
                    return 25;
                case InvalidAccessTokenException:
                    return 29;
                case ProjectScanIsAlreadyRunningException:
                    return 31;
                case ProjectDeletedException:
                    return 13;
                case FailedRefreshSourcesException:
                    return 33;
                case InvalidBlackBoxSettingsException:
                    return 35;
                case InvalidProjectSettingsVersionException:
                    return 36;
                case InvalidLogLevelException:
                    return 37;
                case InvalidConfigurationException:
                    return 38;
                case InvalidProgrammingLanguageException:
                    return 39;
                // Stopped and failed scans both exit with 100.
                case ScanStoppedException:
                case FailedScanException:
                    return 100;
                default:
                    return 1000;
            }
        }
    }
}
