/*
 * Maps integer process exit codes to a log severity and to a readable description. GetLogLevel
 * checks the code in a fixed order: 0 gives Information, a code in the non-critical set gives
 * Warning, a code in the system set gives Critical, and any other value gives Error.
 * GetDescription returns a fixed sentence per code, with a default text for anything that has no
 * case. The constants are not declared in numeric order and include the negative values -1 and -2
 * and the value 1000. All values are distinct, which the switch in GetDescription needs.
 */
using Microsoft.Extensions.Logging;
using System.Collections.Generic;

namespace AI.ScanAgent.Common
{
    public static class ExitCodes
    {
        /// <summary>
        /// The only code that GetLogLevel reports as Information.
        /// </summary>
        public const int Ok = 0;

        /// <summary>
        /// This code is in NonCriticalErrorCodes, so it is logged as a Warning rather than an
        /// Error.
        /// </summary>
        public const int PoliticApproved = 10;

        /// <summary>
        /// This code is in neither set, so GetLogLevel reports it as Error.
        /// </summary>
        public const int Cancelled = 100;

        public const int DirectoryNotFound = 2;

        /// <summary>
        /// These codes (10, 6 and 60) are logged as Warning. They share no value with
        /// SystemErrorCodes, so the order of the checks in GetLogLevel does not change the result
        /// for them.
        /// </summary>
        public static readonly IReadOnlySet<int> NonCriticalErrorCodes = new HashSet<int>(new[] { ExitCodes.PoliticApproved, ExitCodes.NotCriticalErrorReceived, ExitCodes.FailedPoliciesAndNotCriticalError });

        /// <summary>
        /// These codes (3, 12, 23, 19, -1, 1000 and 29) are logged as Critical. The set is built
        /// from constants declared further down, which is valid because const values are fixed at
        /// compile time.
        /// </summary>
        public static readonly IReadOnlySet<int> SystemErrorCodes = new HashSet<int>(new[] { ExitCodes.InvalidLicense, ExitCodes.CertificateNotFound, ExitCodes.CertificatePasswordIsNotCorrect, ExitCodes.CoreNotFound, ExitCodes.FalseInitKeeper, ExitCodes.UnknownError, ExitCodes.AccessTokenIsInvalid });

        /// <summary>
        /// Example: 0 gives Information, 10 gives Warning, 29 gives Critical, and 4 or 100 gives
        /// Error, since those match none of the first three checks.
        /// </summary>
        public static LogLevel GetLogLevel(int exitCode) => exitCode == Ok
            ? LogLevel.Information
            : NonCriticalErrorCodes.Contains(exitCode)
            ? LogLevel.Warning
            : SystemErrorCodes.Contains(exitCode) ? LogLevel.Critical : LogLevel.Error;

        public const int InvalidLicense = 3;

        public const int ProjectNotFound = 4;

        public const int InvalidProjectSettings = 5;

        public const int NotCriticalErrorReceived = 6;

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

        /// <summary>
        /// UpdateState sets this code in the shared context when the installer exits with a
        /// non-zero code.
        /// </summary>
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

        public const int NoScanModules = 34;

        public const int InvalidBlackBoxSettings = 35;

        public const int InvalidProjectSettingsVersion = 36;

        public const int InvalidLogLevel = 37;

        public const int InvalidConfiguration = 38;

        public const int InvalidProgrammingLanguage = 39;

        public const int InvalidExclusionsFile = 40;

        public const int ParsingFailed = 41;

        public const int FailedPoliciesAndNotCriticalError = 60;

        /// <summary>
        /// Negative and not in either set, so it is logged as Error. Its sibling -1 is in
        /// SystemErrorCodes and is logged as Critical.
        /// </summary>
        public const int RunAnotherProcessFailed = -2;

        public const int FalseInitKeeper = -1;

        /// <summary>
        /// In SystemErrorCodes, so it is logged as Critical. GetDescription has no case for it, so
        /// its text comes from the default branch.
        /// </summary>
        public const int UnknownError = 1000;

        /// <summary>
        /// Any code without its own case, such as 32, 41 or 1000, falls to the discard branch and
        /// returns "Unknown error".
        /// </summary>
        public static string GetDescription(int exitCode) => exitCode switch
        {
            Ok => "The task is completed without errors",
            DirectoryNotFound => "The folder or file to scan is not found",
            InvalidLicense => "Invalid license",
            ProjectNotFound => "The project to scan is not found",
            InvalidProjectSettings => "Invalid project settings",
            NotCriticalErrorReceived => "Non-critical error",
            EmailSendingError => "Failed to send the email",
            ProjectFileNotExists => "Invalid path to the project settings file",
            InvalidReportsFolder => "Invalid path to the report folder",
            PoliticApproved => "The scan policy is violated",
            InvalidReportSettings => "Invalid report settings",
            CertificateNotFound => "The certificate is not found",
            ScanRemoved => "The scan task is removed from the queue",
            InvalidAutocheckAuthentication => "Failed to pass authentication for autocheck",
            InvalidAutocheckProxy => "Invalid autocheck proxy server",
            InvalidAutocheckHost => "Invalid autocheck host",
            InvalidPolicies => "Invalid policies",
            CriticalCoreError => "Core failure",
            CoreNotFound => "The core is not found",
            RecoverableSourcesNotFound => "The recoverable sources are not found",
            LifetimeTimeout => "Agent lifetime timeout",
            UpdateError => "Update error",
            CertificatePasswordIsNotCorrect => "Incorrect certificate password",
            ServerCertificateNotFound => "The server certificate is not found",
            ServerUriIsInvalid => "Invalid server URL",
            SchedulerServiceIsRunning => "The scheduler service is running",
            VersionIsOutdated => "The application version is out of date",
            ScanAgentsNotFound => "No active scan agents",
            AccessTokenIsInvalid => "Invalid access token",
            PolicySettingsFileNotExists => "The file with the policy settings does not exist",
            ProjectScanIsAlreadyRunning => "Another scan for this project is already running",
            FailedRefreshSources => "An error occurred while refreshing the sources",
            InvalidProjectSettingsVersion => "Invalid .aiproj settings file version",
            NoScanModules => "No scan modules selected",            
            FailedPoliciesAndNotCriticalError => "Non-critical error. The scan policy is violated",
            FalseInitKeeper => "Failed to initialize the application",
            InvalidBlackBoxSettings => "Invalid BlackBox settings",
            InvalidLogLevel => "Invalid log level",
            InvalidConfiguration => "The appSettings.json file content is incorrect or the file is missing",
            InvalidProgrammingLanguage => "Failed to determine the programming language",
            InvalidExclusionsFile => "Exclusion file does not exist or cannot be read",   
            RunAnotherProcessFailed => "The process is already started",
            Cancelled => "Scan canceled",
            _ => "Unknown error",
        };
    }
}
