/*
 * Named integer exit codes plus two arrays that group some of them for membership checks. Each
 * constant has its own value, and the numbers do not follow declaration order. Ok is 0, and every
 * other code is positive except RunAnotherProcessFailed (-2) and FalseInitKeeper (-1).
 */
namespace AI.Common
{
    /// <summary>
    /// Enumeration value for exit codes
    /// </summary>
    public static class ExitCodes
    {
        public const int Ok = 0;

        /// <summary>
        /// Listed in NonCriticalErrorCodes, unlike the plain error codes around it.
        /// </summary>
        public const int PoliticApproved = 10;

        public const int Cancelled = 100;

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

        public const int CertificatePasswordIsNotCorrect = 23;
        public const int ServerCertificateNotFound = 24;

        public const int ScanRemoved = 13;

        public const int InvalidAutocheckAuthentication = 14;
        public const int InvalidAutocheckProxy = 15;
        public const int InvalidAutocheckHost = 16;
        public const int InvalidPolicies = 17;
        public const int CriticalCoreError = 18;
        public const int CoreNotFound = 19;
        public const int RecoverableSourcesNotFound = 20;

        public const int LifetimeTimeout = 21;

        public const int UpdateError = 22;

        public const int ServerUriIsInvalid = 25;

        public const int SchedulerServiceIsRunning = 26;

        public const int VersionIsOutdated = 27;

        public const int ScanAgentsNotFound = 28;

        public const int AccessTokenIsInvalid = 29;

        public const int PolicySettingsFileNotExists = 30;
        public const int ProjectScanIsAlreadyRunning = 31;
        public const int ConnectionToServerIsFailed = 32;

        public const int FailedRefreshSources = 33;

        public const int FailedPoliciesAndNotCriticalError = 60;

        public const int RunAnotherProcessFailed = -2;
        public const int FalseInitKeeper = -1;
        public const int UnknownError = 1000;

        /// <summary>
        /// Holds 10, 6 and 60; it shares no code with SystemErrorCodes, so a code matches at most
        /// one of the two arrays.
        /// </summary>
        public static int[] NonCriticalErrorCodes = {PoliticApproved, NotCriticalErrorRecieved, FailedPoliciesAndNotCriticalError };

        /// <summary>
        /// Holds 3, 12, 23, 19, -1, 1000 and 29: the license, certificate, core, init, unknown and
        /// token failures.
        /// </summary>
        public static int[] SystemErrorCodes = {InvalidLicense, CertificateNotFound, CertificatePasswordIsNotCorrect, CoreNotFound, FalseInitKeeper, UnknownError, AccessTokenIsInvalid};

    }

}
