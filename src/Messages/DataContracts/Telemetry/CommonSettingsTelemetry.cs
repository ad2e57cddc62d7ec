using Messages.DataContracts.Enums;
using Messages.DataContracts.PmTaint;

namespace Messages.DataContracts.Telemetry
{
    /// <summary>
    /// The switches of the settings every language shares; telemetry carries no names, paths,
    /// parameters or credentials.
    /// </summary>
    public class CommonSettingsTelemetry
    {
        public ProgrammingLanguages ProgrammingLanguages { get; set; }

        public ScanAppType ScanAppType { get; set; }

        public bool UseSastRules { get; set; }

        public bool UseSecurityPolicies { get; set; }

        public bool SkipGitIgnoreFiles { get; set; }

        public bool RunAutocheckAfterScan { get; set; }

        public bool SendEmailWithReportsAfterScan { get; set; }

        public bool UseIssueTrackerIntegration { get; set; }
    }
}
