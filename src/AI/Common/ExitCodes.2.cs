/*
 * Defines the integer exit codes the application returns: 0 for success, two negative values, and
 * 1000 for unrecognized errors. Every value is distinct. GetErrorExitCode picks some of these from
 * exception types. The two arrays at the end group codes so callers can tell non-critical outcomes
 * from system errors.
 */
namespace AI.Common
{
    public static class ExitCodes
    {
        public const int Ok = 0;

        public const int RunAnotherProcessFailed = -2;
        public const int FalseInitKeeper = -1;
        public const int PoliticApproved = 10;
        public const int Cancelled = 100;

        public const int UnknownError = 1000;

        public const int DirectoryNotFound = 2;
        public const int InvalidLicense = 3;
        public const int ProjectNotFound = 4;
        public const int InvalidProjectSettings = 5;
        public const int NotCriticalErrorRecieved = 6;
        public const int EmailSendingError = 7;
        public const int ProjectFileNotExists = 8;
        public const int InvalidReportsFolder = 9;
        public const int InvalidReportSettings = 11;
        public const int CertificateNotFound = 12;

        /// <summary>
        /// Codes are not declared in numeric order: 23 and 24 sit here between 12 and 13, so check
        /// the whole class for a free number before adding one.
        /// </summary>
        public const int CertificatePasswordIsNotCorrect = 23;

        public const int ServerCertificateNotFound = 24;

        public const int ScanRemoved = 13;

        public const int InvalidAutocheckAuthentication = 14;
        public const int InvalidAutocheckProxy = 15;
        public const int InvalidAutocheckHost = 16;
        public const int InvalidPolicies = 17;

        public const int CriticalErrorRecieved = 18;

        public const int CoreNotFound = 19;
        public const int RecoverableSourcesNotFound = 20;

        public const int LifetimeTimeout = 21;

        public const int UpdateError = 22;

        public const int ServerUriIsInvalid = 25;

        public const int SchedulerServiceIsRunning = 26;

        public const int VersionIsOutdated = 27;
        public const int ScanAgentsNotFound = 28;

        public const int AccessTokenIsInvalid = 29;

        public static int[] NonCriticalErrorCodes = new[] {PoliticApproved, NotCriticalErrorRecieved};
        /// <summary>
        /// FalseInitKeeper and UnknownError are grouped here with the license, certificate, core
        /// and access-token codes.
        /// </summary>
        public static int[] SystemErrorCodes = new[]
        {
            InvalidLicense, CertificateNotFound, CertificatePasswordIsNotCorrect,
            CoreNotFound, FalseInitKeeper, UnknownError, AccessTokenIsInvalid
        };
    }
}
